/*
 * Summarises test progress over up to five result tables (Shot, Check, Search, pick-up/drop-off
 * and Stability) and sets up state for this controller. Each per-kind counter method walks every
 * row of every zone table and adds to counters the caller owns. The room summary turns those
 * counts into an XML table, and the percentage method turns them into a tested-over-countable
 * ratio with a text description. A null table is skipped everywhere, so it adds no XML row, no
 * description part and no counts. The file also fills a fragment's channels with nominal values,
 * builds the editable Content settings from the first frame's nominal limits, and routes result,
 * stop and display-mode changes to the matching handler.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Xml.Linq;

namespace LorroVan.Medium
{
    public partial class MediumController : Master.MasterController
    {

        /// <summary>
        /// Replaces HarmonicOrders with a new list holding the orders 2 through 16 as strings,
        /// fifteen entries from "2" to "16". Because a new list is created, any list a caller kept
        /// from an earlier call keeps its old contents.
        /// </summary>
        public virtual void UpdateHarmonicList()
        {
            HarmonicOrders = new List<string>();
            // The upper bound 17 is exclusive and the loop starts at 2, so order 1 is never added.
            for (int Order = 2; Order < 17; Order++)
            {
                HarmonicOrders.Add(Order.ToString());
            }
        }
        /// <summary>
        /// Builds a Table element whose row attribute equals the number of non-null result tables.
        /// It then appends one VccTableRow per non-null table in the fixed order Shot, Check,
        /// Search, PickupDropOff, Stability, each holding the kind name and the five counts from
        /// the matching Get…Summery method. Example: with only DtblShot and DtblPD set, row is 2
        /// and two VccTableRow children follow, Shot first.
        /// </summary>
        public override XElement GetSummeryOfRoom()
        {
            int totalCount = 0;
            int passedCount = 0;
            int faildCount = 0;
            int outOfRangeCount = 0;
            int notTestedCount = 0;
            // Computed up front from the same five null checks that guard the blocks below, so the
            // row attribute matches the number of VccTableRow children actually appended.
            int rows = (DtblShot == null ? 0 : 1) + (DtblCheck == null ? 0 : 1) + (DtblSearch == null ? 0 : 1) + (DtblPD == null ? 0 : 1) + (DtblStability == null ? 0 : 1);
            // XName.Get with a plain local name gives element and attribute names with no
            // namespace.
            XElement xele = new XElement(XName.Get("Table"), new XAttribute(XName.Get("row"), rows));
            if (DtblShot != null)
            {
                // The summary methods add to whatever they receive. Without this zeroing, the
                // Check row would also include the Shot counts, and so on down the chain.
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetShotSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                // Count is the total row count. It can exceed NotTested+Passed+Failed+OutOfRange
                // when a row's State matches none of the four tallied cases.
                xele.Add(new XElement(XName.Get("VccTableRow"), new XElement(XName.Get("Test"), "Shot"),
                              new XElement(XName.Get("Count"), totalCount),
                              new XElement(XName.Get("NotTested"), notTestedCount),
                              new XElement(XName.Get("Passed"), passedCount),
                              new XElement(XName.Get("Failed"), faildCount),
                              new XElement(XName.Get("OutOfRange"), outOfRangeCount)));
            }

            if (DtblCheck != null)
            {
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetCheckSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                xele.Add(new XElement(XName.Get("VccTableRow"), new XElement(XName.Get("Test"), "Check"),
                              new XElement(XName.Get("Count"), totalCount),
                              new XElement(XName.Get("NotTested"), notTestedCount),
                              new XElement(XName.Get("Passed"), passedCount),
                              new XElement(XName.Get("Failed"), faildCount),
                              new XElement(XName.Get("OutOfRange"), outOfRangeCount)));
            }

            if (DtblSearch != null)
            {
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetSearchSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                xele.Add(new XElement(XName.Get("VccTableRow"), new XElement(XName.Get("Test"), "Search"),
                              new XElement(XName.Get("Count"), totalCount),
                              new XElement(XName.Get("NotTested"), notTestedCount),
                              new XElement(XName.Get("Passed"), passedCount),
                              new XElement(XName.Get("Failed"), faildCount),
                              new XElement(XName.Get("OutOfRange"), outOfRangeCount)));
            }
            if (DtblPD != null)
            {
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetPDSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                // The XML label for this kind is PickupDropOff, while GetPrecentageOfTest labels
                // the same table PD.
                xele.Add(new XElement(XName.Get("VccTableRow"), new XElement(XName.Get("Test"), "PickupDropOff"),
                            new XElement(XName.Get("Count"), totalCount),
                            new XElement(XName.Get("NotTested"), notTestedCount),
                            new XElement(XName.Get("Passed"), passedCount),
                            new XElement(XName.Get("Failed"), faildCount),
                            new XElement(XName.Get("OutOfRange"), outOfRangeCount)));
            }
            if (DtblStability != null)
            {
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetStabilitySummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                xele.Add(new XElement(XName.Get("VccTableRow"), new XElement(XName.Get("Test"), "Stability"),
                              new XElement(XName.Get("Count"), totalCount),
                              new XElement(XName.Get("NotTested"), notTestedCount),
                              new XElement(XName.Get("Passed"), passedCount),
                              new XElement(XName.Get("Failed"), faildCount),
                              new XElement(XName.Get("OutOfRange"), outOfRangeCount)));
            }
            return xele;
        }

        /// <summary>
        /// Walks every zone table in DtblShot and every row in each, reads the colObject cell as a
        /// BaseTestPointElement, and tallies its State. Counts are added to the ref arguments
        /// rather than assigned, so the caller decides the starting values; passing zeros gives
        /// this kind alone. Nothing happens when DtblShot is null, and zero zones or empty tables
        /// add nothing.
        /// </summary>
        public void GetShotSummery(ref int totalCount, ref int notTestedCount, ref int passedCount, ref int faildCount, ref int outOfRangeCount)
        {
            if (DtblShot != null)
            {
                for (int zoneNumber = 0; zoneNumber < DtblShot.Count; zoneNumber++)
                {
                    for (int rowNumber = 0; rowNumber < DtblShot[zoneNumber].Rows.Count; rowNumber++)
                    {
                        // Counted before the switch, so a row whose State falls to the default
                        // case still raises totalCount without raising any state counter.
                        totalCount += 1;
                        // The column is looked up by the enum member's name as a string, so each
                        // zone table needs a column named exactly after colObject.
                        switch ((DtblShot[zoneNumber].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).State)
                        {
                            case TestState.Not_Tested:
                                notTestedCount += 1;
                                break;

                            case TestState.Passed:
                                passedCount += 1;
                                break;

                            case TestState.Failed:
                                faildCount += 1;
                                break;

                            case TestState.Out_Of_Range:
                                outOfRangeCount += 1;
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does the same walk and tally as GetShotSummery but over DtblCheck. Its cells are read as
        /// BaseTestLineElement, not BaseTestPointElement.
        /// </summary>
        public void GetCheckSummery(ref int totalCount, ref int notTestedCount, ref int passedCount, ref int faildCount, ref int outOfRangeCount)
        {
            if (DtblCheck != null)
            {
                for (int zoneNumber = 0; zoneNumber < DtblCheck.Count; zoneNumber++)
                {
                    for (int rowNumber = 0; rowNumber < DtblCheck[zoneNumber].Rows.Count; rowNumber++)
                    {
                        totalCount += 1;
                        switch ((DtblCheck[zoneNumber].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement).State)
                        {
                            case TestState.Not_Tested:
                                notTestedCount += 1;
                                break;

                            case TestState.Passed:
                                passedCount += 1;
                                break;

                            case TestState.Failed:
                                faildCount += 1;
                                break;

                            case TestState.Out_Of_Range:
                                outOfRangeCount += 1;
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tallies DtblSearch in the same way, reading cells as BaseTestLineElement like the Check
        /// tables.
        /// </summary>
        public void GetSearchSummery(ref int totalCount, ref int notTestedCount, ref int passedCount, ref int faildCount, ref int outOfRangeCount)
        {
            if (DtblSearch != null)
            {
                for (int zoneNumber = 0; zoneNumber < DtblSearch.Count; zoneNumber++)
                {
                    for (int rowNumber = 0; rowNumber < DtblSearch[zoneNumber].Rows.Count; rowNumber++)
                    {
                        totalCount += 1;
                        switch ((DtblSearch[zoneNumber].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement).State)
                        {
                            case TestState.Not_Tested:
                                notTestedCount += 1;
                                break;

                            case TestState.Passed:
                                passedCount += 1;
                                break;

                            case TestState.Failed:
                                faildCount += 1;
                                break;

                            case TestState.Out_Of_Range:
                                outOfRangeCount += 1;
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tallies DtblPD in the same way, reading cells as BaseTestPointElement like the Shot
        /// tables.
        /// </summary>
        public void GetPDSummery(ref int totalCount, ref int notTestedCount, ref int passedCount, ref int faildCount, ref int outOfRangeCount)
        {
            if (DtblPD != null)
            {
                for (int zoneNumber = 0; zoneNumber < DtblPD.Count; zoneNumber++)
                {
                    for (int rowNumber = 0; rowNumber < DtblPD[zoneNumber].Rows.Count; rowNumber++)
                    {
                        totalCount += 1;
                        switch ((DtblPD[zoneNumber].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).State)
                        {
                            case TestState.Not_Tested:
                                notTestedCount += 1;
                                break;

                            case TestState.Passed:
                                passedCount += 1;
                                break;

                            case TestState.Failed:
                                faildCount += 1;
                                break;

                            case TestState.Out_Of_Range:
                                outOfRangeCount += 1;
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tallies DtblStability with BaseTestPointElement cells; this is the last of the five
        /// kinds in both the XML summary and the percentage order.
        /// </summary>
        public void GetStabilitySummery(ref int totalCount, ref int notTestedCount, ref int passedCount, ref int faildCount, ref int outOfRangeCount)
        {
            if (DtblStability != null)
            {
                for (int zoneNumber = 0; zoneNumber < DtblStability.Count; zoneNumber++)
                {
                    for (int rowNumber = 0; rowNumber < DtblStability[zoneNumber].Rows.Count; rowNumber++)
                    {
                        totalCount += 1;
                        switch ((DtblStability[zoneNumber].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).State)
                        {
                            case TestState.Not_Tested:
                                notTestedCount += 1;
                                break;

                            case TestState.Passed:
                                passedCount += 1;
                                break;

                            case TestState.Failed:
                                faildCount += 1;
                                break;

                            case TestState.Out_Of_Range:
                                outOfRangeCount += 1;
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns the share of countable rows that have been tested, as a whole percent, and
        /// writes per-kind progress text into description. Tested means Passed or Failed, and the
        /// denominator is every row minus out-of-range rows, summed over all non-null tables.
        /// Example: Shot has 10 rows with 5 passed, 1 failed, 2 out of range and 2 not tested; the
        /// result is 100*6/(10-2)=75 and description becomes "Shot: 6\10".
        /// </summary>
        public override int GetPrecentageOfTest(ref string description)
        {
            int perc = 0;
            // Cleared first because each kind's part is appended, and the separator depends on
            // whether earlier text is already there.
            description = "";
            int totalOfAllCounted = 0;
            int testedCount = 0;
            int passedCount = 0;
            int faildCount = 0;
            int totalCount = 0;
            int outOfRangeCount = 0;
            int notTestedCount = 0;
            if (DtblShot != null)
            {
                // totalCount and the state counters are reused for every kind and only added to by the
                // summary methods, so all of them are reset before each call.
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetShotSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                // Out-of-range rows leave the denominator, but the description below still shows
                // the full totalCount. The text fraction and the returned percent can therefore
                // disagree.
                totalOfAllCounted = totalOfAllCounted + totalCount - outOfRangeCount;
                // notTestedCount is filled by the summary call but plays no part here. Rows in a
                // default-case state stay in the denominator without counting as tested.
                testedCount = testedCount + passedCount + faildCount;
                // The first part gets no leading separator and later ones get ", ", giving for
                // example "Shot: 6\10, Check: 3\4". The literal "\\" is a single backslash.
                description += (string.IsNullOrEmpty(description) ? "" : ", ") + "Shot: " + (passedCount + faildCount).ToString() + "\\" + totalCount.ToString();
            }
            if (DtblCheck != null)
            {
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetCheckSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                totalOfAllCounted = totalOfAllCounted + totalCount - outOfRangeCount;
                testedCount = testedCount + passedCount + faildCount;
                description += (string.IsNullOrEmpty(description) ? "" : ", ") + "Check: " + (passedCount + faildCount).ToString() + "\\" + totalCount.ToString();
            }
            if (DtblSearch != null)
            {
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetSearchSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                totalOfAllCounted = totalOfAllCounted + totalCount - outOfRangeCount;
                testedCount = testedCount + passedCount + faildCount;
                description += (string.IsNullOrEmpty(description) ? "" : ", ") + "Search: " + (passedCount + faildCount).ToString() + "\\" + totalCount.ToString();
            }
            if (DtblPD != null)
            {
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetPDSummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                totalOfAllCounted = totalOfAllCounted + totalCount - outOfRangeCount;
                testedCount = testedCount + passedCount + faildCount;
                // This kind is labelled PD in the description, unlike the PickupDropOff name in
                // the XML summary.
                description += (string.IsNullOrEmpty(description) ? "" : ", ") + "PD: " + (passedCount + faildCount).ToString() + "\\" + totalCount.ToString();
            }
            if (DtblStability != null)
            {
                totalCount = 0;
                passedCount = 0;
                faildCount = 0;
                outOfRangeCount = 0;
                notTestedCount = 0;
                GetStabilitySummery(ref totalCount, ref notTestedCount, ref passedCount, ref faildCount, ref outOfRangeCount);
                totalOfAllCounted = totalOfAllCounted + totalCount - outOfRangeCount;
                testedCount = testedCount + passedCount + faildCount;
                description += (string.IsNullOrEmpty(description) ? "" : ", ") + "Stability: " + (passedCount + faildCount).ToString() + "\\" + totalCount.ToString();
            }


            // When nothing is countable (all tables null or empty, or every row out of range), the
            // division is skipped, 0 is returned, and description is emptied even if parts were
            // built above.
            if (totalOfAllCounted > 0)
            {
                // Multiplying by 100 before the integer division keeps whole-percent precision,
                // and the result is truncated: 2 tested of 3 gives 66, not 67.
                perc = 100 * testedCount / totalOfAllCounted;
            }
            else
            {
                description = "";
            }
            return perc;
        }

        /// <summary>
        /// First sets all twelve channel frequencies to freq, then restores nominal amplitude,
        /// phase and the device's FNom on each channel the output configuration does not use. Order
        /// matters: the later blocks overwrite the freq just written, so unused channels always end
        /// at FNom whatever freq was passed. Within each group of three, phases are set to 0, -120
        /// and 120 degrees.
        /// </summary>
        public void SetFerquencyAndAmplitudeToNominalValue(_BaseFrag frag, double freq)
        {
            frag.Va1FrequencyDoub = freq;
            frag.Va2FrequencyDoub = freq;
            frag.Va3FrequencyDoub = freq;
            frag.Vb1FrequencyDoub = freq;
            frag.Vb2FrequencyDoub = freq;
            frag.Vb3FrequencyDoub = freq;
            frag.Ia1FrequencyDoub = freq;
            frag.Ia2FrequencyDoub = freq;
            frag.Ia3FrequencyDoub = freq;
            frag.Ib1FrequencyDoub = freq;
            frag.Ib2FrequencyDoub = freq;
            frag.Ib3FrequencyDoub = freq;
            // Voltage channels Va1..Va3 and Vb1..Vb3 map in order to software channel indexes
            // 0..5, and a channel is reset only when its entry is not Active. ChannelsForSoftware
            // for voltage must therefore hold at least six entries.
            if (!HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Active)
            {
                frag.Va1AmplitudeDoub = frag.Vnom;
                frag.Va1PhaseDoub = 0;
                frag.Va1FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            if (!HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Active)
            {
                frag.Va2AmplitudeDoub = frag.Vnom;
                frag.Va2PhaseDoub = -120;
                frag.Va2FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            if (!HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Active)
            {
                frag.Va3AmplitudeDoub = frag.Vnom;
                frag.Va3PhaseDoub = 120;
                frag.Va3FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            if (!HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Active)
            {
                frag.Vb1AmplitudeDoub = frag.Vnom;
                frag.Vb1PhaseDoub = 0;
                frag.Vb1FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            if (!HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Active)
            {
                frag.Vb2AmplitudeDoub = frag.Vnom;
                frag.Vb2PhaseDoub = -120;
                frag.Vb2FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            if (!HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Active)
            {
                frag.Vb3AmplitudeDoub = frag.Vnom;
                frag.Vb3PhaseDoub = 120;
                frag.Vb3FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            // Current channels are matched by Target rather than by Active. Ia1 keeps its values
            // only if software channel 0 or 3 targets _1I1; if neither does, it gets Inom, 0
            // degrees and FNom. A match on either of the two indexes is enough to keep the
            // channel.
            if (!Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Target, AnalogOutputI._1I1) && !Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].Target, AnalogOutputI._1I1))
            {
                frag.Ia1AmplitudeDoub = frag.Inom;
                frag.Ia1PhaseDoub = 0;
                frag.Ia1FrequencyDoub = RioData.Device.NominalValues.FNom;
            }

            if (!Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].Target, AnalogOutputI._2I1) && !Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].Target, AnalogOutputI._2I1))
            {
                frag.Ia2AmplitudeDoub = frag.Inom;
                frag.Ia2PhaseDoub = -120;
                frag.Ia2FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            if (!Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].Target, AnalogOutputI._3I1) && !Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].Target, AnalogOutputI._3I1))
            {
                frag.Ia3AmplitudeDoub = frag.Inom;
                frag.Ia3PhaseDoub = 120;
                frag.Ia3FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            // The Ib group reuses the same index pairs as the Ia group (0 and 3, 1 and 4, 2 and
            // 5), but compares them with the _4I2, _5I2 and _6I2 targets.
            if (!Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Target, AnalogOutputI._4I2) && !Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].Target, AnalogOutputI._4I2))
            {
                frag.Ib1AmplitudeDoub = frag.Inom;
                frag.Ib1PhaseDoub = 0;
                frag.Ib1FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            if (!Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].Target, AnalogOutputI._5I2) && !Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].Target, AnalogOutputI._5I2))
            {
                frag.Ib2AmplitudeDoub = frag.Inom;
                frag.Ib2PhaseDoub = -120;
                frag.Ib2FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
            if (!Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].Target, AnalogOutputI._6I2) && !Equals(HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].Target, AnalogOutputI._6I2))
            {
                frag.Ib3AmplitudeDoub = frag.Inom;
                frag.Ib3PhaseDoub = 120;
                frag.Ib3FrequencyDoub = RioData.Device.NominalValues.FNom;
            }
        }

        /// <summary>
        /// Empty in this controller; a derived controller can override it to add its own setup.
        /// </summary>
        protected virtual void InitZTdiagramSaveLoad()
        {
        }

        /// <summary>
        /// Creates the editable setting Contents, each bound to GlobalSetting and XRioData with a
        /// display format and a Tag naming it. Voltage and current limits come from the first
        /// frame's main fragment, so TestNear.FrameList must hold at least one frame with FragMain
        /// set before this runs.
        /// </summary>
        protected virtual void InitDataSourcesAndVariables()
        {
            double xmin = TestNear.FrameList[0].FragMain.Vnom;
            double xmax = TestNear.FrameList[0].FragMain.Vmax;
            double Imin = TestNear.FrameList[0].FragMain.Inom;
            double Imax = TestNear.FrameList[0].FragMain.Imax;
            // The Contents down to VoltageVB_Phase can be linked to XRIO and get the link context
            // menu. The fault-time and added-signal Contents further down set neither, so they
            // keep what the constructor gives them.
            AbsoluteSearchResolution = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.5, Constants.DoubleMax, 0) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "AbsoluteSearchResolution", DefaultSelectionBackColor = Color.White };
            RelativeSearchResolution = new Content(GlobalSetting, FormatTypes.Percent, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, 100) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "RelativeSearchResolution", DefaultSelectionBackColor = Color.White };
            SearchInterval = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.4, Constants.DoubleMax, 0) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "SearchInterval", DefaultSelectionBackColor = Color.White };
            FaultInceptionAngle = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "FaultInceptionAngle", DefaultSelectionBackColor = Color.White };
            // This is the one setting whose three numbers are all small fixed values: 12, 20 and
            // 4.
            SearchMaxPointNumber = new Content(GlobalSetting, FormatTypes.FaultInceptionPointsNumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 12, 20, 4) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "SearchMaxPointNumber", DefaultSelectionBackColor = Color.White };
            ILoadAmplitude = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Imax, 0) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ILoadAmplitude" };
            ILoadAngle = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, 180, -180) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ILoadAngle" };
            // Max and Min are assigned in the object initializer, which runs after the
            // constructor, so DcDelayMax and DcDelayMin are written last.
            DCDelay = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "DCDelay", Max = Constants.DcDelayMax, Min = Constants.DcDelayMin };
            VoltageLN = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, xmin, xmax, 0) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VoltageLN" };
            // The line-to-line bounds are the line-to-neutral ones multiplied by Sqrt3; for
            // example, a Vnom of 57.7 gives about 100 for VoltageLL.
            VoltageLL = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, xmin * Constants.Sqrt3, xmax * Constants.Sqrt3, 0) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VoltageLL" };
            VoltageVB_Amp = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, xmin, xmax, 0) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VoltageVB_Amp" };
            VoltageVB_Phase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, 360, 0) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VoltageVB_Phase" };
            MaxFaultTimeAbs = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.5, Constants.DoubleMax, Constants.DoubleMin) { Tag = "MaxFaultTimeAbs" };
            MaxFaultTimeRel_AddPercentOfTNom = new Content(GlobalSetting, FormatTypes.Time_Percent, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin) { Tag = "MaxFaultTimeRel_AddPercentOfTNom" };
            MaxFaultTimeRel_AddAbsolute = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin) { Tag = "MaxFaultTimeRel_AddAbsolute" };
            MaxFaultTimeRel_NoTripTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin) { Tag = "MaxFaultTimeRel_NoTripTime" };
            DCDecayPhase_AddSignal = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin) { Tag = "DCDecayTime_AddSignal" };
            DCDecayAmplitiude_AddSignal = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 15, Constants.DoubleMax, Constants.DoubleMin) { Tag = "DCDecayAmplitiude_AddSignal" };
            Amplitude_AddSignal = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin) { Tag = "Amplitude_AddSignal" };
            Phase_AddSignal = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin) { Tag = "Phase_AddSignal" };
        }

        /// <summary>
        /// Casts the current package's TestMode to TestTypes and re-applies that mode's results by
        /// calling its Use…TestResult handler with true. Any mode without a case here falls to
        /// default, and nothing is refreshed.
        /// </summary>
        public override void OnOnlineOnlineTestResultChange()
        {
            switch ((TestTypes)TestPackages[CurrentPackageNumberForPackage].TestMode)
            {
                case TestTypes.Shot:
                    UseShotTestResult(true);
                    break;
                case TestTypes.PickUp_DropOff:
                    UsePDTestResult(true);
                    break;
                case TestTypes.Check:
                    UseCheckTestResult(true);
                    break;
                case TestTypes.Stability:
                    UseStabilityTestResult(true);
                    break;
                case TestTypes.Function:
                    UseFunctionTestResult(true);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Recomputes the magnetic cursor shape, passing false, only for a single test that is not
        /// a Shot test; in every other case a stop change does nothing here.
        /// </summary>
        public override void OnStopChange()
        {
            if (SingleTestType != TestTypes.Shot && IsSingleTest)
            {
                CalculateMagneticCursorShape_Normal(false);
            }
        }

        /// <summary>
        /// Switching between relative and absolute, or primary and secondary, values is handled
        /// only by refreshing every line item.
        /// </summary>
        public override void OnRelativeAbsolutePrimarySecondaryChange()
        {
            RefreshAllLineItem();
        }

        /// <summary>
        /// A time-cycle change is handled the same way, by refreshing every line item so they pick
        /// up the new setting.
        /// </summary>
        public override void OnTimeCycleChange()
        {
            RefreshAllLineItem();
        }
    }
}
