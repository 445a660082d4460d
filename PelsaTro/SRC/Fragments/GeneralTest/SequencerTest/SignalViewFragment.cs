/*
 * Draws three linked GraphView charts from the shared sequencer controller: analog voltage
 * channels, analog current channels, and binary output and input lanes. OnCreateView finds the
 * views, sets up the viewports and calls LoadData, which takes the finished-test path of
 * startDrawSignal; live redraws take the other path. fillAndDrawSignals samples every active
 * analog channel across the TminAll..TmaxAll window on the calling thread, then rebuilds the
 * series on the UI thread and ends by rebuilding the binary lanes. stayToWriteOnGraph gates live
 * redraws so only one redraw is in flight at a time. The lowercase tminAll and tmaxAll fields hold
 * the range the graphs last reported; the capitalized properties hold the range of the current
 * draw.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Math = System.Math;
using CardView = Android.Support.V7.Widget.CardView;
using Com.Jjoe64.Graphview.Series;
using QuareLia.DataManager;
using LorroVan.AMProSequencer;
using Com.Jjoe64.Graphview;
using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
using QuareLia;
using LorroVan.Master;
using System.Linq;
using Com.Jjoe64.Graphview.Helper;
using PelsaTro.SRC.Activities.Splash;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    /// <summary>
    /// Also acts as the X-axis listener of all three graphs, so any scroll or zoom on one graph
    /// reaches OnXAxisBoundsChanged, which applies the same range to the others.
    /// </summary>
    public class SignalViewFragment : global::Android.Support.V4.App.Fragment, Com.Jjoe64.Graphview.Viewport.IOnXAxisBoundsChangedListener
    {
        /// <summary>
        /// Redraw gate. It is true when no analog redraw is in progress. The constructor sets it to
        /// true, fillAndDrawSignals sets it to false on entry, and it becomes true again in the
        /// finally of the UI-thread block or in the outer catch. The live branch of startDrawSignal
        /// draws only while it is true.
        /// </summary>
        private bool stayToWriteOnGraph;
        //--------------------------------------------------------------------------------
        double tminAll;
        /// <summary>
        /// Together with tminAll, this is the last visible X range reported by the graphs through
        /// OnXAxisBoundsChanged. The live branch of startDrawSignal copies the pair into TminAll
        /// and TmaxAll. addTminMax resets the pair to 0..1, and the constructor starts tmaxAll at
        /// 1.
        /// </summary>
        double tmaxAll;

        /// <summary>
        /// Start of the window the current draw samples. fillAndDrawSignals and
        /// DrawDigitalSignalBinary pass it by ref to the controller and store whatever value comes
        /// back, so it can differ from the value the caller set.
        /// </summary>
        public double TminAll { get; set; }

        /// <summary>
        /// End of the current window. Besides bounding the analog samples, it is the X value where
        /// every result-based binary lane and every input lane ends its closing baseline segment.
        /// </summary>
        public double TmaxAll { get; set; }

        /// <summary>
        /// Times gathered from binary edges, frame bounds and lane ends.
        /// CalculateBinaryInputAndOutputPPL only appends to it; the one Clear is in
        /// SetTimeArrayAccordingToResultListAndSnapOfTimeArray, so between after-test draws the
        /// list keeps growing with every lane rebuild.
        /// </summary>
        List<double> snapTimes { get; set; }

        /// <summary>
        /// The series currently on graph2: the white lane-0 baseline first, then one thick series
        /// per raised run of each lane. CalculateBinaryInputAndOutputPPL rebuilds it; ClearAll and
        /// OnXAxisBoundsChanged walk it to remove and re-add the series.
        /// </summary>
        private List<LineGraphSeries> lineGraphBinaryInputOutputSeriesList;
        /// <summary>
        /// Results of the one repetition chosen at the start of CalculateBinaryInputAndOutputPPL.
        /// It is created empty in OnCreateView, and that method either replaces it with a filtered
        /// list or clears it.
        /// </summary>
        private List<TestResultData> CurrentResultList { get; set; }

        /// <summary>
        /// Frame settings from the controller. FrameInfoList supplies the per-frame TimeOut, output
        /// change times, short-circuit mask and toggle lists that shape the binary output lanes
        /// before any results exist.
        /// </summary>
        public TestInfo TestInfo
        {
            get { return SplashActivity.OwnerController.FinalTestInfo; }
        }

        private bool StateTypeIsCurrentState
        {
            get { return SplashActivity.OwnerController.StateTypeIsCurrentState; }
        }

        /// <summary>
        /// All recorded results of the current test across repetitions;
        /// CalculateBinaryInputAndOutputPPL filters them down to one repetition by
        /// RepetitionNumber.
        /// </summary>
        public List<TestResultData> ListResultList
        {
            get { return SplashActivity.OwnerController.TestNear.ResultDataList; }
        }

        /// <summary>
        /// Read through the static SplashActivity.OwnerController on every access, so this
        /// fragment, the settings sheet and any other reader share one controller and see each
        /// other's writes at once.
        /// </summary>
        private AMProSequencerController OwnerController
        {
            get { return SplashActivity.OwnerController; }
        }

        public int CurrentFrameIndex
        {
            get { return SplashActivity.OwnerController.CurrentFrameIndex; }
        }
        #region Base
        #region Variables
        //----------------------------------------------------------------------------------
        //Graph View
        private SignalResult signalResultVoltage0;
        /// <summary>
        /// These per-channel results persist between samples. In the running branch, a sample later
        /// than the elapsed time does not call the calculator and instead sets Value and RMS of the
        /// previous result to 0, so each field must already hold an object; the constructor
        /// provides one.
        /// </summary>
        private SignalResult signalResultVoltage1;
        private SignalResult signalResultVoltage2;
        private SignalResult signalResultVoltage3;
        private SignalResult signalResultCurrent0;
        private SignalResult signalResultCurrent1;
        private SignalResult signalResultCurrent2;
        private SignalResult signalResultCurrent3;
        private SignalResult signalResultCurrent4;
        private SignalResult signalResultCurrent5;

        private LineGraphSeries lineGraphVoltageZero;
        /// <summary>
        /// Voltage series 0..3 go on graph and are fed from dataPointVoltageList0..3.
        /// fillAndDrawSignals replaces these objects on every redraw, so any code holding an older
        /// reference holds a series that is no longer on the graph.
        /// </summary>
        private LineGraphSeries lineGraphVoltageSeries0;
        private LineGraphSeries lineGraphVoltageSeries1;
        private LineGraphSeries lineGraphVoltageSeries2;
        private LineGraphSeries lineGraphVoltageSeries3;
        /// <summary>
        /// Current series 0..5 go on graph1 and are fed from dataPointCurrentList0..5. The channel
        /// behind series 4 and 5 is chosen by a signal number that differs between the running and
        /// the finished sampling branches.
        /// </summary>
        private LineGraphSeries lineGraphCurrentSeries0;
        private LineGraphSeries lineGraphCurrentSeries1;
        private LineGraphSeries lineGraphCurrentSeries2;
        private LineGraphSeries lineGraphCurrentSeries3;
        private LineGraphSeries lineGraphCurrentSeries4;
        private LineGraphSeries lineGraphCurrentSeries5;

        /// <summary>
        /// Point buffers filled during sampling and then sorted and appended on the UI thread. A
        /// list stays empty when its channel is inactive, because every Add sits inside the
        /// channel's Active check.
        /// </summary>
        private List<DataPoint> dataPointVoltageList0;
        private List<DataPoint> dataPointVoltageList1;
        private List<DataPoint> dataPointVoltageList2;
        private List<DataPoint> dataPointVoltageList3;
        private List<DataPoint> dataPointCurrentList0;
        private List<DataPoint> dataPointCurrentList1;
        private List<DataPoint> dataPointCurrentList2;
        private List<DataPoint> dataPointCurrentList3;
        private List<DataPoint> dataPointCurrentList4;
        private List<DataPoint> dataPointCurrentList5;

        /// <summary>
        /// Zero-length array created once in the constructor and shared by every ResetData call in
        /// ClearAll.
        /// </summary>
        private DataPoint[] resetData1;
        private List<double> timeSignalList;
        /// <summary>
        /// Label formatter of graph2. OnCreateView installs one with fixed labels, and each lane
        /// rebuild replaces it with a new instance built from the active contacts.
        /// </summary>
        private StaticLabelsFormatter staticLabelsFormatter;
        /// <summary>
        /// graph shows voltage, graph1 current and graph2 the binary lanes, as OnCreateView finds
        /// them by resource id.
        /// </summary>
        public GraphView graph;
        public GraphView graph1;
        public GraphView graph2;

        public static global::Android.Graphics.Bitmap image4;

        /// <summary>
        /// chGraph, chGraph1 and chGraph2 show or hide the three graph cards through
        /// ChGraph_CheckedChange.
        /// </summary>
        public CheckBox chGraph;
        public CheckBox chGraph1;
        public CheckBox chGraph2;
        public CheckBox chOptimization;

        /// <summary>
        /// Cards that wrap the three graphs. A hidden card is set to Gone, so it gives up its space
        /// in the layout.
        /// </summary>
        private CardView cvGraph;
        private CardView cvGraph1;
        private CardView cvGraph2;

        public string reportFileName;
        //-------------------------------------------------------
        private int countersignalDigital;
        /// <summary>
        /// Twelve point lists indexed by binary slot: slots below BinaryOutputCount are outputs and
        /// the rest are inputs, which reach the input config and TripValues with i - 4.
        /// countersignalDigital, declared above, is the lane number assigned to the next shown slot
        /// during a rebuild.
        /// </summary>
        private List<List<DataPoint>> dataPointDigitalList;

        /// <summary>
        /// Set by NewInstance. OnXAxisBoundsChanged reads its isStartEndTest flag to decide whether
        /// the three graphs are kept in sync.
        /// </summary>
        public SequencerTestActivityData sequencerTestActivityData;
        public bool afterTestFlag;
        /// <summary>
        /// Tapping this image opens the BottomSheetSignalSetting sheet through
        /// ImgSignalSetting_Click.
        /// </summary>
        private ImageView imgSignalSetting;
        private View view;
        #endregion
        #region Buble Function
        /// <summary>
        /// Called at the end of OnCreateView, so the first drawing always takes the finished-test
        /// path with 1200 points, whether or not a test is running at that moment.
        /// </summary>
        public void LoadData()
        {
            startDrawSignal(true);
        }

        /// <summary>
        /// The zero series is shared by the voltage and current graphs, so it is removed from both.
        /// Series are emptied with an empty array rather than replaced.
        /// </summary>
        public void ClearAll()
        {

            // Only series are touched here: viewport bounds, labels, the stored ranges and the
            // point lists all keep their values.
            graph.ClearFocus();
            graph1.ClearFocus();
            graph2.ClearFocus();

            graph.RemoveSeries(lineGraphVoltageZero);
            // The same zero series is reset after each removal; by the second reset it is already
            // empty.
            lineGraphVoltageZero.ResetData(resetData1);

            graph1.RemoveSeries(lineGraphVoltageZero);
            lineGraphVoltageZero.ResetData(resetData1);

            graph.RemoveSeries(lineGraphVoltageSeries0);
            graph.RemoveSeries(lineGraphVoltageSeries1);
            graph.RemoveSeries(lineGraphVoltageSeries2);
            graph.RemoveSeries(lineGraphVoltageSeries3);
            lineGraphVoltageSeries0.ResetData(resetData1);
            lineGraphVoltageSeries1.ResetData(resetData1);
            lineGraphVoltageSeries2.ResetData(resetData1);
            lineGraphVoltageSeries3.ResetData(resetData1);

            graph1.RemoveSeries(lineGraphCurrentSeries0);
            graph1.RemoveSeries(lineGraphCurrentSeries1);
            graph1.RemoveSeries(lineGraphCurrentSeries2);
            graph1.RemoveSeries(lineGraphCurrentSeries3);
            graph1.RemoveSeries(lineGraphCurrentSeries4);
            graph1.RemoveSeries(lineGraphCurrentSeries5);
            lineGraphCurrentSeries0.ResetData(resetData1);
            lineGraphCurrentSeries1.ResetData(resetData1);
            lineGraphCurrentSeries2.ResetData(resetData1);
            lineGraphCurrentSeries3.ResetData(resetData1);
            lineGraphCurrentSeries4.ResetData(resetData1);
            lineGraphCurrentSeries5.ResetData(resetData1);

            // The binary series are emptied but stay in the list, so a later OnXAxisBoundsChanged
            // re-adds them to graph2 with no points.
            for (int i = 0; i < lineGraphBinaryInputOutputSeriesList.Count; i++)
            {
                graph2.RemoveSeries(lineGraphBinaryInputOutputSeriesList[i]);
                lineGraphBinaryInputOutputSeriesList[i].ResetData(resetData1);
            }
        }

        /// <summary>
        /// The Y limit is 1.5 times the first fragment's amplitude maximum, so 100 gives 150. It
        /// also resets the stored visible window to 0..1.
        /// </summary>
        public void addTminMax()
        {
            // Reads frame 0, fragment 0, so the test needs at least one frame with at least one
            // fragment. Only the Va1 amplitude scales the voltage graph and only Ia1 scales the
            // current graph.
            graph.Viewport.SetMaxY(OwnerController.TestNear.FrameList[0].FragList[0].Va1_Amplitude.Max * 1.5);
            graph1.Viewport.SetMaxY(OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Amplitude.Max * 1.5);


            // These are the fields the next live redraw starts from, not the TminAll and TmaxAll
            // properties used by the draw in progress.
            tminAll = 0;
            tmaxAll = 1;
        }



        /// <summary>
        /// The finished-test view samples 1200 points over the sum of all frame timeouts. The live
        /// view samples 120 points and only when no earlier redraw is pending.
        /// </summary>
        public void startDrawSignal(bool isTestFinish)
        {
            // The finished-test path does not look at stayToWriteOnGraph, so it starts a new
            // calculation even while a live redraw is still queued on the UI thread.
            if (isTestFinish)
            {
                // Written to the same SignalViewData field that the settings sheet saves, so any
                // count entered there is replaced here by 1200.
                OwnerController.SignalViewData.NumberOfPointInGraph = 1200;
                // Recomputes the controller's time array before the window is summed from the
                // frame timeouts.
                OwnerController.CalculateTimeArrayAndStartTimeForCurrentState(true);



                // The window starts at 0 and spans the sum of every frame's trigger timeout;
                // frames of 1, 2 and 0.5 seconds give TmaxAll 3.5, before fillAndDrawSignals lets
                // the controller adjust it.
                TminAll = 0;
                TmaxAll = 0;
                for (int i = 0; i < OwnerController.TestNear.FrameList.Count; i++)
                {
                    TmaxAll += OwnerController.TestNear.FrameList[i].TriggerSetting.TimeOut.Value;
                }

                fillAndDrawSignals(TminAll, TmaxAll);
            }
            else
            {
                // A false gate means the previous redraw has not finished on the UI thread, so
                // this tick is dropped, not queued.
                if (stayToWriteOnGraph)
                {
                    // Live redraws sample 120 points per channel, set in the same SignalViewData
                    // field as the finished path.
                    OwnerController.SignalViewData.NumberOfPointInGraph = 120;
                    {
                        // Begins from the range the graphs last reported, which is 0..1 until the
                        // first scroll or zoom, or after addTminMax.
                        TminAll = tminAll;
                        TmaxAll = tmaxAll;

                        if (OwnerController.IsTestRunning)
                        {
                            // While running, the window keeps its current width but slides to end
                            // at the elapsed time. For example, a window of 0..2 with
                            // TotalTimeResult 5 becomes 3..5.
                            var tdif = TmaxAll - TminAll;

                            TmaxAll = OwnerController.TotalTimeResult;
                            TminAll = TmaxAll - tdif;

                            graph.Viewport.SetMinX(TminAll);
                            graph.Viewport.SetMaxX(TmaxAll);

                            graph1.Viewport.SetMinX(TminAll);
                            graph1.Viewport.SetMaxX(TmaxAll);
                        }


                        // When the test is not running, the stored window is drawn as it is,
                        // without sliding to the elapsed time.
                        fillAndDrawSignals(TminAll, TmaxAll);
                    }
                }
            }
        }

        /// <summary>
        /// Computes the points of every active analog channel over the window, then on the UI
        /// thread swaps in new series and rebuilds the binary lanes. The body works on the TminAll
        /// and TmaxAll properties, which callers set before calling.
        /// </summary>
        private void fillAndDrawSignals(double tminAll, double tmaxAll)
        {
            #region fillAndDrawSignals
            try
            {
                // Set before any work; only the finally of the UI block or the outer catch sets it
                // back to true.
                stayToWriteOnGraph = false;
                #region Reseted data
                // These lists are cleared and refilled here, while the UI block replaces them with
                // sorted copies, so the next clear acts on those copies.
                dataPointVoltageList0.Clear();
                dataPointVoltageList1.Clear();
                dataPointVoltageList2.Clear();
                dataPointVoltageList3.Clear();
                dataPointCurrentList0.Clear();
                dataPointCurrentList1.Clear();
                dataPointCurrentList2.Clear();
                dataPointCurrentList3.Clear();
                dataPointCurrentList4.Clear();
                dataPointCurrentList5.Clear();
                #endregion
                timeSignalList.Clear();

                // The controller receives the current window by ref and may change it; the
                // returned values become TminAll and TmaxAll for the sampling below and for the
                // binary lanes built later.
                double tm = TminAll;
                double tx = TmaxAll;
                double startTimeTotal = 0;
                double endTimeTotal = 0;

                OwnerController.CalculateTminAllTmaxAllAndStartTimeTotalEndTimeTotal(false, ref tm, ref tx, ref startTimeTotal, ref endTimeTotal);
                TminAll = tm;
                TmaxAll = tx;
                #region Calculate
                // Refreshes the time array and StartTimeForCurrentState; every sample adds
                // StartTimeForCurrentState to its time before asking the calculator.
                OwnerController.CalculateTimeArrayAndStartTimeForCurrentState(false);
                // Each iteration computes one sample for every active channel. An inactive channel
                // is skipped entirely, so its series ends up with no points.
                for (int i = 0; i < OwnerController.NumberOfPointInGraph; i++)
                {
                    // Sample time for point i: the span [TminAll, TmaxAll) is split into
                    // NumberOfPointInGraph equal steps and shifted by PrefTime. For example, with
                    // TminAll 0, TmaxAll 2 and 120 points, the step is 2/120, so i = 60 gives 1.0
                    // + PrefTime. TmaxAll itself is never sampled, while the step passed to the
                    // calculator divides by N - 1.
                    var tsec = TminAll + (TmaxAll - TminAll) / OwnerController.NumberOfPointInGraph * i + OwnerController.PrefTime;
                    // An exception in any channel is caught below and ignored: points already
                    // added for that sample stay, the remaining channels miss this sample, and the
                    // loop moves on.
                    try
                    {
                        // The running branch stops computing past the elapsed time and draws those
                        // samples as zero; the finished branch computes every sample.
                        if (OwnerController.IsTestRunning)
                        {
                            #region Test Is Running
                            // Voltage channels 0..3 pass signal numbers 0..3 to the calculator,
                            // with the current step width as the last argument.
                            if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Active)
                            {
                                // && binds tighter than ||, so while IsTestRunning is true the
                                // first clause is always false. Only the time check decides, and
                                // samples later than TotalTimeResult + PrefTime are drawn as zero.
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultVoltage0 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 0, -1, BothRMSINS.INS, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultVoltage0.Value = signalResultVoltage0.RMS = 0;

                                // The X value has PrefTime removed again, so the graph axis starts
                                // at TminAll. Only this channel is rounded to two decimals.
                                dataPointVoltageList0.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)Math.Round(OwnerController.IsRMS ? signalResultVoltage0.RMS : signalResultVoltage0.Value, 2)));
                            }

                            // From here on every call passes BothRMSINS.all; only voltage channel
                            // 0 in this running branch passes BothRMSINS.INS.
                            if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Active)
                            {
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultVoltage1 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 1, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultVoltage1.Value = signalResultVoltage1.RMS = 0;

                                dataPointVoltageList1.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultVoltage1.RMS : signalResultVoltage1.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Active)
                            {
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultVoltage2 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 2, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultVoltage2.Value = signalResultVoltage2.RMS = 0;

                                dataPointVoltageList2.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultVoltage2.RMS : signalResultVoltage2.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Active)
                            {
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultVoltage3 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 3, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultVoltage3.Value = signalResultVoltage3.RMS = 0;

                                dataPointVoltageList3.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultVoltage3.RMS : signalResultVoltage3.Value)));
                            }

                            // Current channels 0..3 pass signal numbers 6..9 in both branches.
                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Active)
                            {
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultCurrent0 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 6, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultCurrent0.Value = signalResultCurrent0.RMS = 0;

                                dataPointCurrentList0.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent0.RMS : signalResultCurrent0.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Active)
                            {
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultCurrent1 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 7, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultCurrent1.Value = signalResultCurrent1.RMS = 0;

                                dataPointCurrentList1.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent1.RMS : signalResultCurrent1.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Active)
                            {
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultCurrent2 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 8, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultCurrent2.Value = signalResultCurrent2.RMS = 0;

                                dataPointCurrentList2.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent2.RMS : signalResultCurrent2.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Active)
                            {
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultCurrent3 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 9, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultCurrent3.Value = signalResultCurrent3.RMS = 0;

                                dataPointCurrentList3.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent3.RMS : signalResultCurrent3.Value)));
                            }

                            // While running, current channels 4 and 5 use the SignalPPLVariables
                            // values In and Id; the finished branch below passes the literal
                            // numbers 10 and 11 for the same channels.
                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Active)
                            {
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultCurrent4 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, (int)SignalPPLVariables.In, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultCurrent4.Value = signalResultCurrent4.RMS = 0;

                                dataPointCurrentList4.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent4.RMS : signalResultCurrent4.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Active)
                            {
                                if (OwnerController.HardwareData.ShowActualValue && !OwnerController.IsResultReady && !OwnerController.HaveError && !OwnerController.IsTestRunning || tsec <= OwnerController.TotalTimeResult + OwnerController.PrefTime)
                                    signalResultCurrent5 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, (int)SignalPPLVariables.Id, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));
                                else
                                    signalResultCurrent5.Value = signalResultCurrent5.RMS = 0;

                                dataPointCurrentList5.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent5.RMS : signalResultCurrent5.Value)));
                            }
                            #endregion
                        }
                        else
                        {
                            #region Test Is Not Running
                            // In the finished branch each sample always calls the calculator,
                            // replacing the stored result for its channel.
                            if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Active)
                            {
                                signalResultVoltage0 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 0, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                // Same rounding rule as in the running branch: only voltage
                                // channel 0 is rounded to two decimals.
                                dataPointVoltageList0.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)Math.Round(OwnerController.IsRMS ? signalResultVoltage0.RMS : signalResultVoltage0.Value, 2)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Active)
                            {
                                signalResultVoltage1 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 1, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                dataPointVoltageList1.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultVoltage1.RMS : signalResultVoltage1.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Active)
                            {
                                signalResultVoltage2 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 2, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                dataPointVoltageList2.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultVoltage2.RMS : signalResultVoltage2.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Active)
                            {
                                signalResultVoltage3 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 3, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                dataPointVoltageList3.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultVoltage3.RMS : signalResultVoltage3.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Active)
                            {
                                signalResultCurrent0 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 6, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                dataPointCurrentList0.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent0.RMS : signalResultCurrent0.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Active)
                            {
                                signalResultCurrent1 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 7, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                dataPointCurrentList1.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent1.RMS : signalResultCurrent1.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Active)
                            {
                                signalResultCurrent2 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 8, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                dataPointCurrentList2.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent2.RMS : signalResultCurrent2.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Active)
                            {
                                signalResultCurrent3 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 9, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                dataPointCurrentList3.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent3.RMS : signalResultCurrent3.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Active)
                            {
                                signalResultCurrent4 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 10, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                dataPointCurrentList4.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent4.RMS : signalResultCurrent4.Value)));
                            }

                            if (OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Active)
                            {
                                signalResultCurrent5 = OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 11, -1, BothRMSINS.all, OwnerController.IsRMS, tsec + OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (OwnerController.NumberOfPointInGraph - 1));


                                dataPointCurrentList5.Add(new DataPoint((tsec - OwnerController.PrefTime), (float)(OwnerController.IsRMS ? signalResultCurrent5.RMS : signalResultCurrent5.Value)));
                            }
                            #endregion
                        }
                    }
                    catch (System.Exception e)
                    {

                    }
                }
                #endregion


                // The point lists are filled on the calling thread, but series and graphs are
                // touched only on the UI thread. stayToWriteOnGraph stays false until this block
                // ends, so a live redraw requested in between is skipped.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    // Removal has to happen before the fields are reassigned below, because
                    // RemoveSeries needs the instances that are on the graphs right now.
                    graph.RemoveSeries(lineGraphVoltageSeries0);
                    graph.RemoveSeries(lineGraphVoltageSeries1);
                    graph.RemoveSeries(lineGraphVoltageSeries2);
                    graph.RemoveSeries(lineGraphVoltageSeries3);
                    graph1.RemoveSeries(lineGraphCurrentSeries0);
                    graph1.RemoveSeries(lineGraphCurrentSeries1);
                    graph1.RemoveSeries(lineGraphCurrentSeries2);
                    graph1.RemoveSeries(lineGraphCurrentSeries3);
                    graph1.RemoveSeries(lineGraphCurrentSeries4);
                    graph1.RemoveSeries(lineGraphCurrentSeries5);

                    // New series are built on every redraw. Only the analog series are added back
                    // below; the zero series created here is not added to any graph.
                    lineGraphVoltageZero = new LineGraphSeries();
                    lineGraphVoltageSeries0 = new LineGraphSeries();
                    lineGraphVoltageSeries1 = new LineGraphSeries();
                    lineGraphVoltageSeries2 = new LineGraphSeries();
                    lineGraphVoltageSeries3 = new LineGraphSeries();
                    lineGraphCurrentSeries0 = new LineGraphSeries();
                    lineGraphCurrentSeries1 = new LineGraphSeries();
                    lineGraphCurrentSeries2 = new LineGraphSeries();
                    lineGraphCurrentSeries3 = new LineGraphSeries();
                    lineGraphCurrentSeries4 = new LineGraphSeries();
                    lineGraphCurrentSeries5 = new LineGraphSeries();

                    // Colours go by index: voltage and current series share the first four
                    // colours, and current series 4 and 5 add two more.
                    lineGraphVoltageZero.Color = Android.Graphics.Color.Argb(0, 255, 255, 255);
                    lineGraphVoltageZero.Thickness = 5;

                    // Only the voltage series and the zero series get thickness 5; the current
                    // series keep the library's default thickness.
                    lineGraphVoltageSeries0.Color = Android.Graphics.Color.Rgb(0, 255, 0);
                    lineGraphVoltageSeries0.Thickness = 5;
                    lineGraphVoltageSeries1.Color = Android.Graphics.Color.Rgb(250, 77, 87);
                    lineGraphVoltageSeries1.Thickness = 5;
                    lineGraphVoltageSeries2.Color = Android.Graphics.Color.Rgb(255, 207, 64);
                    lineGraphVoltageSeries2.Thickness = 5;
                    lineGraphVoltageSeries3.Color = Android.Graphics.Color.Rgb(168, 103, 85);
                    lineGraphVoltageSeries3.Thickness = 5;


                    lineGraphCurrentSeries0.Color = Android.Graphics.Color.Rgb(0, 255, 0);
                    lineGraphCurrentSeries1.Color = Android.Graphics.Color.Rgb(250, 77, 87);
                    lineGraphCurrentSeries2.Color = Android.Graphics.Color.Rgb(255, 207, 64);
                    lineGraphCurrentSeries3.Color = Android.Graphics.Color.Rgb(168, 103, 85);
                    lineGraphCurrentSeries4.Color = Android.Graphics.Color.Rgb(236, 112, 99);
                    lineGraphCurrentSeries5.Color = Android.Graphics.Color.Rgb(52, 152, 219);



                    // Points are sorted by X before appending, because GraphView's AppendData
                    // expects increasing X values.
                    dataPointVoltageList0 = dataPointVoltageList0.OrderBy(r => r.GetX()).ToList();
                    dataPointVoltageList1 = dataPointVoltageList1.OrderBy(r => r.GetX()).ToList();
                    dataPointVoltageList2 = dataPointVoltageList2.OrderBy(r => r.GetX()).ToList();
                    dataPointVoltageList3 = dataPointVoltageList3.OrderBy(r => r.GetX()).ToList();
                    dataPointCurrentList0 = dataPointCurrentList0.OrderBy(r => r.GetX()).ToList();
                    dataPointCurrentList1 = dataPointCurrentList1.OrderBy(r => r.GetX()).ToList();
                    dataPointCurrentList2 = dataPointCurrentList2.OrderBy(r => r.GetX()).ToList();
                    dataPointCurrentList3 = dataPointCurrentList3.OrderBy(r => r.GetX()).ToList();
                    dataPointCurrentList4 = dataPointCurrentList4.OrderBy(r => r.GetX()).ToList();
                    dataPointCurrentList5 = dataPointCurrentList5.OrderBy(r => r.GetX()).ToList();




                    for (int i = 0; i < dataPointVoltageList0.Count; i++)
                    {
                        // The last argument limits the series to 1500 points. The 1200 and 120
                        // point counts set in startDrawSignal both fit under it.
                        lineGraphVoltageSeries0.AppendData(dataPointVoltageList0[i], false, 1500);
                    }
                    for (int i = 0; i < dataPointVoltageList1.Count; i++)
                    {
                        lineGraphVoltageSeries1.AppendData(dataPointVoltageList1[i], false, 1500);
                    }
                    for (int i = 0; i < dataPointVoltageList2.Count; i++)
                    {
                        lineGraphVoltageSeries2.AppendData(dataPointVoltageList2[i], false, 1500);
                    }
                    for (int i = 0; i < dataPointVoltageList3.Count; i++)
                    {
                        lineGraphVoltageSeries3.AppendData(dataPointVoltageList3[i], false, 1500);
                    }
                    for (int i = 0; i < dataPointCurrentList0.Count; i++)
                    {
                        lineGraphCurrentSeries0.AppendData(dataPointCurrentList0[i], false, 1500);
                    }
                    for (int i = 0; i < dataPointCurrentList1.Count; i++)
                    {
                        lineGraphCurrentSeries1.AppendData(dataPointCurrentList1[i], false, 1500);
                    }
                    for (int i = 0; i < dataPointCurrentList2.Count; i++)
                    {
                        lineGraphCurrentSeries2.AppendData(dataPointCurrentList2[i], false, 1500);
                    }
                    for (int i = 0; i < dataPointCurrentList3.Count; i++)
                    {
                        lineGraphCurrentSeries3.AppendData(dataPointCurrentList3[i], false, 1500);
                    }
                    for (int i = 0; i < dataPointCurrentList4.Count; i++)
                    {
                        lineGraphCurrentSeries4.AppendData(dataPointCurrentList4[i], false, 1500);
                    }
                    for (int i = 0; i < dataPointCurrentList5.Count; i++)
                    {
                        lineGraphCurrentSeries5.AppendData(dataPointCurrentList5[i], false, 1500);
                    }



                    // All ten analog series are added every time, including those of inactive
                    // channels, which simply have no points.
                    graph.AddSeries(lineGraphVoltageSeries0);
                    graph.AddSeries(lineGraphVoltageSeries1);
                    graph.AddSeries(lineGraphVoltageSeries2);
                    graph.AddSeries(lineGraphVoltageSeries3);


                    graph1.AddSeries(lineGraphCurrentSeries0);
                    graph1.AddSeries(lineGraphCurrentSeries1);
                    graph1.AddSeries(lineGraphCurrentSeries2);
                    graph1.AddSeries(lineGraphCurrentSeries3);
                    graph1.AddSeries(lineGraphCurrentSeries4);
                    graph1.AddSeries(lineGraphCurrentSeries5);







                    // The binary graph is rebuilt on the UI thread after the analog series. It
                    // reads TmaxAll, which was updated by the calculation above.
                    try
                    {
                        CalculateBinaryInputAndOutputPPL();
                    }
                    finally
                    {
                        stayToWriteOnGraph = true;
                    }
                });

            }
            catch
            {
                // Any failure before the UI block reopens the gate. Without this, live drawing
                // would stop for good.
                stayToWriteOnGraph = true;
            }
            #endregion
        }

        /// <summary>
        /// Builds one lane per shown binary channel on graph2. The Y value is the lane number, plus
        /// 0.25 while the contact is set.
        /// </summary>
        public void CalculateBinaryInputAndOutputPPL()
        {
            #region
            // Lists are emptied, never removed, because index i is the channel slot: outputs first
            // (below BinaryOutputCount), then inputs.
            for (int i = 0; i < dataPointDigitalList.Count; i++)
                dataPointDigitalList[i].Clear();

            // The repetition picked here decides which results every binary lane shows, outputs
            // and inputs alike.
            if (ListResultList.Count > 0)
            {
                // A CurrentRepNumber of -1 means the latest repetition is shown. If the last
                // entry's number is 10000 or more, the entry before it is used instead, when
                // there is one.
                if (SplashActivity.OwnerController == null || SplashActivity.OwnerController.CurrentRepNumber == -1)
                {
                    int repNumber = ListResultList.Last().RepetitionNumber;

                    if (repNumber >= 10000 && ListResultList.Count > 1)
                    {
                        repNumber = ListResultList[ListResultList.Count - 2].RepetitionNumber;
                    }


                    // FindAll returns a new list; when no result matches, it is empty and the
                    // output lanes fall back to the configured frame times.
                    CurrentResultList = ListResultList.FindAll(r => r.RepetitionNumber == repNumber);
                }
                else
                {
                    // Reached only when the controller exists and a specific repetition number is
                    // selected.
                    CurrentResultList = ListResultList.FindAll(r => r.RepetitionNumber == SplashActivity.OwnerController.CurrentRepNumber);
                }
            }
            else
            {
                // With no results, the list is emptied rather than replaced, so later Count checks
                // see zero.
                CurrentResultList.Clear();
            }


            double currentTimeTotal;

            // Binary times live on the same shifted axis as the analog X values: they start at
            // -PrefTime, so frame ends line up with the analog points that also have PrefTime
            // removed.
            currentTimeTotal = -OwnerController.PrefTime;

            // Lanes are renumbered from 1 on every rebuild, so a lane's height depends on how many
            // higher slots are shown.
            countersignalDigital = 0;
            // Slots are visited from the highest down, so the highest shown slot gets lane 1.
            // Hidden slots take no lane.
            for (int i = Constants.BinaryOutputCount + Constants.BinaryInputCount - 1; i >= 0; i--)
            {
                // A slot is shown when it is an output with a used target, or an input with a used
                // target, ShowResult set and current-state mode off. Input slots reach the input
                // config with i - 4.
                if (i < Constants.BinaryOutputCount && OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[i].Target != BinaryOutputContactTargets.Not_Used ||
                    (i >= Constants.BinaryOutputCount && OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i - 4].Target != BinaryInputContactTargets.Not_Used && OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i - 4].ShowResult && !OwnerController.StateTypeIsCurrentState))
                {
                    countersignalDigital++;
                    if (i < Constants.BinaryOutputCount)
                    {
                        // Every output lane starts at -PrefTime on its baseline. Later steps
                        // compare against this first point.
                        dataPointDigitalList[i].Add(new DataPoint(-OwnerController.PrefTime, countersignalDigital));
                        snapTimes.Add(-OwnerController.PrefTime);

                        currentTimeTotal = -OwnerController.PrefTime;
                        // Without results, or in current-state mode, the output shape comes from
                        // the configured per-frame change times instead of measurements.
                        if (CurrentResultList.Count == 0 || OwnerController.StateTypeIsCurrentState)
                        {
                            // currentTimeTotal adds TimeArray[j] per frame, so after the addition
                            // it is the end of frame j; the frame start is found by subtracting
                            // that frame's TimeOut.
                            for (int j = 0; j < OwnerController.TestNear.FrameList.Count; j++)
                            {
                                currentTimeTotal += OwnerController.TestNear.TimeArray[j];

                                // A Transient frame whose contact has a Transient entry draws
                                // nothing for this output, yet its duration is still added to
                                // currentTimeTotal, so later frames stay in place.
                                if (TestInfo.FrameInfoList[j].FrameType != FrameType.Transient || string.IsNullOrEmpty(
                                     OwnerController.TestNear.FrameList[j].OriginalComtrade.BinOutConfig.BinaryOutputContacts[i].Transient))//pri prechodovom jave nebudem zobrazovat skratovanie binarnych vystupov
                                {
                                    // Bit i of the frame's BinOutShortCircuitContacts mask gives
                                    // the starting level: 1 begins the frame raised by 0.25.
                                    int shortcircuit = (TestInfo.FrameInfoList[j].BinOutShortCircuitContacts >> i) & 1;

                                    // t[0] is the frame start, t[5] the frame end, and t[1]..t[4]
                                    // are the cumulative change times clipped to the end. For
                                    // example, with end 3, TimeOut 1 and changes 0.2, 0.3, 0, 0,
                                    // this gives t = 2, 2.2, 2.5, 2.5, 2.5, 3, which takes the
                                    // third branch.
                                    var t = new double[6];
                                    t[0] = currentTimeTotal - TestInfo.FrameInfoList[j].TimeOut;
                                    t[5] = currentTimeTotal;

                                    t[1] = Math.Min(currentTimeTotal - TestInfo.FrameInfoList[j].TimeOut + TestInfo.FrameInfoList[j].BinOutChangeState1[i], t[5]);
                                    t[2] = Math.Min(currentTimeTotal - TestInfo.FrameInfoList[j].TimeOut + TestInfo.FrameInfoList[j].BinOutChangeState1[i] + TestInfo.FrameInfoList[j].BinOutChangeState2[i], t[5]);
                                    t[3] = Math.Min(currentTimeTotal - TestInfo.FrameInfoList[j].TimeOut + TestInfo.FrameInfoList[j].BinOutChangeState1[i] + TestInfo.FrameInfoList[j].BinOutChangeState2[i] + TestInfo.FrameInfoList[j].BinOutChangeState3[i], t[5]);
                                    t[4] = Math.Min(currentTimeTotal - TestInfo.FrameInfoList[j].TimeOut + TestInfo.FrameInfoList[j].BinOutChangeState1[i] + TestInfo.FrameInfoList[j].BinOutChangeState2[i] + TestInfo.FrameInfoList[j].BinOutChangeState3[i] + TestInfo.FrameInfoList[j].BinOutChangeState4[i], t[5]);

                                    // The first equal neighbour decides how many toggles are
                                    // drawn. Each toggle is two points at the same X, producing a
                                    // vertical edge, and each frame closes by dropping to the
                                    // baseline at t[5].
                                    if (t[0] == t[1])
                                    {
                                        // With no change inside the frame, the level is held
                                        // throughout: with shortcircuit 1 on lane 2 the points are
                                        // 2.25 at t[0], 2.25 at t[5], then 2.
                                        dataPointDigitalList[i].Add(new DataPoint(t[0], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital));
                                    }
                                    else if (t[0] != t[1] && t[1] == t[2])
                                    {
                                        // One toggle at t[1]: the level goes from 0.25 times
                                        // shortcircuit to 0.25 times (1 - shortcircuit) and stays
                                        // there until the frame end.
                                        dataPointDigitalList[i].Add(new DataPoint(t[0], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[1], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[1], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital));
                                    }
                                    else if (t[0] != t[1] && t[1] != t[2] && t[2] == t[3])
                                    {
                                        // Two toggles, at t[1] and t[2], so the level returns to
                                        // its starting value for the rest of the frame.
                                        dataPointDigitalList[i].Add(new DataPoint(t[0], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[1], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[1], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[2], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[2], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital));
                                    }
                                    else if (t[0] != t[1] && t[1] != t[2] && t[2] != t[3] && t[3] == t[4])
                                    {
                                        // Three toggles, at t[1], t[2] and t[3], ending the frame
                                        // on the opposite level.
                                        dataPointDigitalList[i].Add(new DataPoint(t[0], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[1], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[1], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[2], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[2], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[3], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[3], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital));
                                    }
                                    else if (t[0] != t[1] && t[1] != t[2] && t[2] != t[3] && t[3] != t[4])
                                    {
                                        // Four toggles. A change clipped to the frame end makes
                                        // t[4] equal t[5], which puts that edge at the same X as
                                        // the closing drop.
                                        dataPointDigitalList[i].Add(new DataPoint(t[0], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[1], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[1], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[2], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[2], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[3], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[3], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[4], countersignalDigital + 0.25 * (1 - shortcircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(t[4], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital + 0.25 * shortcircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(t[5], countersignalDigital));
                                    }

                                    // All six times become snap targets, including duplicates and
                                    // clipped ones.
                                    for (int k = 0; k < 6; k++)
                                        snapTimes.Add(t[k]);
                                }
                            }
                        }
                        else
                        {
                            // Starts at index 1 because the lane already has its start point. A
                            // step is added only when the level differs from the last point.
                            for (int j = 1; j < CurrentResultList.Count; j++)
                            {
                                // TotalTime is divided by 10000.0 before PrefTime is removed, so
                                // 25000 becomes 2.5 - PrefTime.
                                double time = CurrentResultList[j].TotalTime / 10000.0 - OwnerController.PrefTime;

                                // The level is the lane number plus 0.25 times the stored output
                                // value, so value 1 on lane 3 gives 3.25 and value 0 gives 3.
                                double value = CurrentResultList[j].BinaryOutputtValues[i] * 0.25 + countersignalDigital;

                                // Comparing with the last point's Y skips repeated levels, so only
                                // real changes add edges and snap times.
                                if (value != dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY())
                                {
                                    // A hold point at the new time on the old level, followed by
                                    // the new level at the same time, draws a vertical edge.
                                    dataPointDigitalList[i].Add(new DataPoint(time, dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY()));
                                    dataPointDigitalList[i].Add(new DataPoint(time, value));
                                    snapTimes.Add(time);
                                }
                            }
                            // Every lane ends by holding its level to TotalTimeResult, then
                            // dropping to the baseline until TmaxAll. The segment splitting below
                            // relies on this closing baseline point.
                            dataPointDigitalList[i].Add(new DataPoint(OwnerController.TotalTimeResult, dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY()));
                            dataPointDigitalList[i].Add(new DataPoint(OwnerController.TotalTimeResult, countersignalDigital));
                            dataPointDigitalList[i].Add(new DataPoint(TmaxAll, countersignalDigital));

                            // Result-based lanes add their end time and the window end as snap
                            // targets.
                            snapTimes.Add(OwnerController.TotalTimeResult);
                            snapTimes.Add(TmaxAll);

                        }
                    }
                    else
                    {
                        // The starting level of an input is taken from the first result only when
                        // the window starts at 0, or when TminAll lies between the first two
                        // result times. Otherwise the input starts at its baseline.
                        if (TminAll == 0 && CurrentResultList.Count > 0)
                        {
                            // Input slot i reads TripValues[i - 4], the same offset used for the
                            // input config.
                            dataPointDigitalList[i].Add(new DataPoint(TminAll, (CurrentResultList[0].TripValues[i - 4] * 0.25 + countersignalDigital)));
                        }
                        else if (CurrentResultList.Count > 1 && TminAll >= CurrentResultList[0].TotalTime / 10000.0 - OwnerController.PrefTime && TminAll <= CurrentResultList[1].TotalTime / 10000.0 - OwnerController.PrefTime)
                        {
                            dataPointDigitalList[i].Add(new DataPoint(TminAll, (CurrentResultList[0].TripValues[i - 4] * 0.25 + countersignalDigital)));
                        }
                        else
                        {
                            dataPointDigitalList[i].Add(new DataPoint(TminAll, countersignalDigital));
                        }

                        // TminAll is added once, and a second time when the test is not running.
                        snapTimes.Add(TminAll);
                        if (!OwnerController.IsTestRunning)
                        {
                            snapTimes.Add(TminAll);
                        }

                        // Input edges follow the same rule as result-based outputs, but read
                        // TripValues instead of BinaryOutputtValues.
                        if (CurrentResultList.Count > 0)
                        {
                            for (int j = 1; j < CurrentResultList.Count; j++)
                            {
                                double time = CurrentResultList[j].TotalTime / 10000.0 - OwnerController.PrefTime;

                                double value = CurrentResultList[j].TripValues[i - 4] * 0.25 + countersignalDigital;

                                if (value != dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY())
                                {
                                    dataPointDigitalList[i].Add(new DataPoint(time, dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY()));
                                    dataPointDigitalList[i].Add(new DataPoint(time, value));
                                    snapTimes.Add(time);
                                }
                            }
                        }
                        // Inputs close like result-based outputs: hold the last level to
                        // TotalTimeResult, drop to the baseline, and extend it to TmaxAll.
                        dataPointDigitalList[i].Add(new DataPoint(OwnerController.TotalTimeResult, dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY()));
                        dataPointDigitalList[i].Add(new DataPoint(OwnerController.TotalTimeResult, countersignalDigital));
                        dataPointDigitalList[i].Add(new DataPoint(TmaxAll, countersignalDigital));

                        snapTimes.Add(OwnerController.TotalTimeResult);
                        snapTimes.Add(TmaxAll);

                    }
                }
            }

            // Before any run or result, an output listed in a frame's BinOutToggle is redrawn as
            // the inverse of output k inside that frame. Where k sits at its baseline, i is
            // raised; where k is raised, i is at its baseline.
            if (!OwnerController.IsTestRunning && !OwnerController.IsResultReady)
            {
                // Visits output slots from the highest down and only those whose target is in use.
                for (int i = Constants.BinaryOutputCount - 1; i >= 0; i--)
                {
                    if (OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[i].Target != BinaryOutputContactTargets.Not_Used)
                    {
                        for (int j = 0; j < OwnerController.TestNear.FrameList.Count; j++)
                        {
                            // Index k of the frame's BinOutToggle names output i, so output k is
                            // the source whose lane is mirrored into lane i for this frame.
                            for (int k = 0; k < TestInfo.FrameInfoList[j].BinOutToggle.Count(); k++)
                            {
                                if (TestInfo.FrameInfoList[j].BinOutToggle[k] == i)
                                {
                                    // Both lanes' first points are taken as their baselines. This
                                    // requires non-empty lists for k and i.
                                    var sourceBaseline = dataPointDigitalList[k][0].GetY();
                                    var targetBaseline = dataPointDigitalList[i][0].GetY();

                                    double time = -OwnerController.PrefTime;
                                    // The frame end is the sum of the TimeOut values up to frame
                                    // j, starting at -PrefTime.
                                    for (int l = 0; l <= j; l++)
                                    {
                                        time += TestInfo.FrameInfoList[l].TimeOut;
                                    }
                                    // With TimeOut values 1, 2 and 0.5 and PrefTime 0, frame 1
                                    // gives time 3, so it spans 1 to 3.
                                    double startFrame = time - TestInfo.FrameInfoList[j].TimeOut;
                                    double endFrame = time;

                                    var dataPointListTmp = new List<DataPoint>();
                                    // Ends as the lowest index removed, which is where the
                                    // mirrored points are inserted; it stays 0 when no point of
                                    // lane i lies in the frame.
                                    int indexTmp = 0;

                                    //remove all points which in this frame
                                    for (int l = dataPointDigitalList[i].Count - 1; l > 0; l--)
                                    {
                                        // Index 0 is never checked, so the lane's start point
                                        // always survives. The frame start is excluded and its end
                                        // included.
                                        if (Convert.ToDouble(dataPointDigitalList[i][l].GetX()) > startFrame && Convert.ToDouble(dataPointDigitalList[i][l].GetX()) <= endFrame)
                                        {
                                            dataPointDigitalList[i].Remove(dataPointDigitalList[i][l]);
                                            indexTmp = l;
                                        }
                                    }

                                    // Working copy of the remaining points of lane i; the mirrored
                                    // points are inserted into it and then copied back.
                                    for (int l = 0; l < dataPointDigitalList[i].Count; l++)
                                    {
                                        dataPointListTmp.Add(dataPointDigitalList[i][l]);
                                    }

                                    bool isFirstPoint = true;
                                    double earliestTime = 0;
                                    for (int l = dataPointDigitalList[k].Count - 1; l >= 0; l--)
                                    {
                                        // Here both frame bounds are inclusive, unlike the removal
                                        // above, so a point of k exactly at the frame start is
                                        // mirrored.
                                        if (Convert.ToDouble(dataPointDigitalList[k][l].GetX()) >= startFrame && Convert.ToDouble(dataPointDigitalList[k][l].GetX()) <= endFrame)
                                        {
                                            // A point of k at neither the baseline nor the raised
                                            // level keeps the value 0.0.
                                            var value = 0.0;
                                            if (dataPointDigitalList[k][l].GetY() == sourceBaseline)
                                            {
                                                value = targetBaseline + 0.25;
                                            }

                                            if (dataPointDigitalList[k][l].GetY() == sourceBaseline + 0.25)
                                            {
                                                value = targetBaseline;
                                            }

                                            if (isFirstPoint)
                                            {
                                                isFirstPoint = false;
                                                // The points from k are walked backwards and each is
                                                // inserted at the same index, so they end up in
                                                // ascending X order. The baseline point added on the
                                                // first pass lands last.
                                                dataPointListTmp.Insert(indexTmp, new DataPoint(dataPointDigitalList[k][l].GetX(), targetBaseline));
                                            }
                                            dataPointListTmp.Insert(indexTmp, new DataPoint(dataPointDigitalList[k][l].GetX(), value));
                                            earliestTime = Convert.ToDouble(dataPointDigitalList[k][l].GetX());
                                        }
                                    }
                                    // This opening baseline point takes the smallest X of k in the
                                    // frame, or 0 if k has no points there.
                                    dataPointListTmp.Insert(indexTmp, new DataPoint(earliestTime, targetBaseline));

                                    // The lane's list object is kept and refilled, so
                                    // dataPointDigitalList[i] still refers to the same list.
                                    dataPointDigitalList[i].Clear();

                                    for (int l = 0; l < dataPointListTmp.Count; l++)
                                    {
                                        dataPointDigitalList[i].Add(dataPointListTmp[l]);
                                    }
                                }
                            }
                        }
                    }
                }
            }


            // The label list is built from the bottom up: a blank at 0, then active inputs 8..1,
            // then active outputs 4..1, then "B" on top. MaxY equals the label count minus one.
            lineGraphBinaryInputOutputSeriesList.Clear();
            List<string> labels = new List<string>();
            labels.Add(" ");

            // Input labels count down from B8 and skip inactive contacts; labels use the Active
            // flag and current-state mode, while lane selection above uses Target and ShowResult.
            int bi = 8;
            for (int i = 7; i >= 0; i--)
            {
                if (OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Active && !OwnerController.StateTypeIsCurrentState)
                {
                    labels.Add("B" + bi);
                }
                bi--;
            }
            // Output labels count down from BO4 and skip inactive contacts.
            int bo = 4;
            for (int i = 3; i >= 0; i--)
            {
                if (OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[i].Active)
                {
                    labels.Add("BO" + bo);
                }
                bo--;
            }

            // The top label B adds one spare position above the highest lane.
            labels.Add("B");

            staticLabelsFormatter = new StaticLabelsFormatter(graph2);
            staticLabelsFormatter.SetVerticalLabels(labels.ToArray());
            graph2.GridLabelRenderer.LabelFormatter = staticLabelsFormatter;

            graph2.Viewport.SetMinY(0);
            // With 2 active inputs and 3 active outputs the labels are " ", two inputs, three
            // outputs and "B", seven in all, so MaxY is 6.
            graph2.Viewport.SetMaxY(labels.Count - 1);
            var lineGraphSeriesDigital = new LineGraphSeries();
            lineGraphSeriesDigital.Color = Android.Graphics.Color.White;
            lineGraphSeriesDigital.DrawDataPoints = true;
            // A white baseline on lane 0, spanning from 0 to the first frame's timeout, is always
            // the first series.
            lineGraphSeriesDigital.AppendData(new DataPoint(0, 0), false, 1500);
            // Needs at least one frame; the first frame's trigger timeout marks where the white
            // baseline ends.
            lineGraphSeriesDigital.AppendData(new DataPoint(OwnerController.TestNear.FrameList[0].TriggerSetting.TimeOut.Value, 0), false, 1500);

            lineGraphBinaryInputOutputSeriesList.Add(lineGraphSeriesDigital);


            // The largest X of each lane, used to set graph2's right bound.
            var maxXList = new List<double>();
            for (int i = 0; i < dataPointDigitalList.Count; i++)
            {
                // Marks an open run that has received points but has not yet been stored in the
                // series list.
                bool createSeries = false;
                var lineGraphSeriesDigital1 = new LineGraphSeries();

                var dataPointList = new List<double>();
                var timeList = new List<double>();

                for (int j = 0; j < dataPointDigitalList[i].Count; j++)
                {
                    dataPointList.Add(dataPointDigitalList[i][j].GetY());
                    timeList.Add(dataPointDigitalList[i][j].GetX());
                }

                if (timeList.Count > 0)
                {
                    maxXList.Add(timeList.Max());
                }

                // Points at a lane's lowest Y are left out. Each run of raised points becomes its
                // own thick series, coloured by slot index, and a run is stored only when a
                // baseline point follows it.
                for (int j = 0; j < timeList.Count; j++)
                {
                    // The lane's minimum Y is recomputed for each point; it is the baseline
                    // whenever the lane holds a baseline point.
                    if (dataPointList.Min() != dataPointDigitalList[i][j].GetY())
                    {
                        // A new series starts at the first point or whenever Y differs from the
                        // previous point, so a step between two raised levels also starts a new
                        // series.
                        if (j == 0 || (j != 0 && dataPointDigitalList[i][j - 1].GetY() != dataPointDigitalList[i][j].GetY()))
                        {
                            lineGraphSeriesDigital1 = new LineGraphSeries();
                            if (i == 0)
                            {
                                // The colour follows the slot index, not the lane number, so a
                                // channel keeps its colour when other channels are hidden.
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(192, 57, 43);
                            }
                            else if (i == 1)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(155, 89, 182);
                            }
                            else if (i == 2)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(52, 152, 219);
                            }
                            else if (i == 3)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(26, 188, 156);
                            }
                            else if (i == 4)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(241, 196, 15);
                            }
                            else if (i == 5)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(230, 126, 34);
                            }
                            else if (i == 6)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(153, 163, 164);
                            }
                            else if (i == 7)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(44, 62, 80);
                            }
                            else if (i == 8)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(100, 30, 22);
                            }
                            else if (i == 9)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(11, 83, 69);
                            }
                            else if (i == 10)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(126, 81, 9);
                            }
                            else if (i == 11)
                            {
                                lineGraphSeriesDigital1.Color = Android.Graphics.Color.Rgb(236, 112, 99);
                            }

                            // Thickness 20 draws each raised run as a wide bar on its lane.
                            lineGraphSeriesDigital1.Thickness = 20;
                        }

                        lineGraphSeriesDigital1.AppendData(dataPointDigitalList[i][j], false, 1500);
                        createSeries = true;
                    }
                    else
                    {
                        if (createSeries)
                        {
                            lineGraphBinaryInputOutputSeriesList.Add(lineGraphSeriesDigital1);
                            createSeries = false;
                        }
                    }
                }

                // This runs inside the channel loop, so MaxX grows as channels are processed and
                // ends at the largest X seen.
                if (maxXList.Count > 0)
                {
                    graph2.Viewport.SetMaxX(maxXList.Max());
                }
            }

            // All series are removed and re-added so graph2 shows only the freshly built list.
            graph2.ClearFocus();
            // RemoveAllSeries also drops series left over from earlier rebuilds that are no longer
            // in the list.
            graph2.RemoveAllSeries();
            for (int i = 0; i < lineGraphBinaryInputOutputSeriesList.Count; i++)
            {
                graph2.AddSeries(lineGraphBinaryInputOutputSeriesList[i]);
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds snapTimes as the frame end times, starting from -PrefTime. Frames without a
        /// TimeArray entry are skipped, leaving later sums unchanged.
        /// </summary>
        private void SetTimeArrayAccordingToResultListAndSnapOfTimeArray()
        {
            #region
            // Recomputes the time array first, so the sums below use the current frame durations.
            OwnerController.CalculateTimeArrayAndStartTimeForCurrentState(false);
            snapTimes.Clear();

            var currentTimeTotal = -OwnerController.PrefTime;
            for (int i = 0; i < OwnerController.TestNear.FrameList.Count; i++)
            {
                if (OwnerController.TestNear.TimeArray.Count <= i)
                {
                    continue;
                }

                currentTimeTotal += OwnerController.TestNear.TimeArray[i];
                // With TimeArray 1 and 2 and PrefTime 0.1, snapTimes becomes 0.9 and 2.9.
                snapTimes.Add(currentTimeTotal);
            }
            #endregion
        }

        /// <summary>
        /// TminAll and TmaxAll are recalculated first, because the lane end points use TmaxAll.
        /// After the test, frame snap times are reset before the lanes are built.
        /// </summary>
        public void DrawDigitalSignalBinary(bool afterTest)
        {
            #region
            double tm = TminAll;
            double tx = TmaxAll;
            double startTimeTotal = 0;
            double endTimeTotal = 0;

            // Passes true here, while fillAndDrawSignals passes false for the same window
            // recalculation.
            OwnerController.CalculateTminAllTmaxAllAndStartTimeTotalEndTimeTotal(true, ref tm, ref tx, ref startTimeTotal, ref endTimeTotal);
            TminAll = tm;
            TmaxAll = tx;


            if (afterTest)
            {
                SetTimeArrayAccordingToResultListAndSnapOfTimeArray();



                // There is no UI-thread dispatch here, unlike the redraw in fillAndDrawSignals, so
                // graph2 is changed on the caller's thread; Android requires that to be the UI
                // thread.
                CalculateBinaryInputAndOutputPPL();
            }
            else
            {
                CalculateBinaryInputAndOutputPPL();
            }
            #endregion
        }
        #endregion
        #endregion
        #region Event Listener
        /// <summary>
        /// The activity data is set directly on the instance, and the Bundle is left empty.
        /// </summary>
        public static SignalViewFragment NewInstance(SequencerTestActivityData sequencerTestActivityData)
        {
            return new SignalViewFragment() { sequencerTestActivityData = sequencerTestActivityData, Arguments = new global::Android.OS.Bundle() };
        }

        public override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Views must be found before any graph setup, and LoadData runs last, once every list and
        /// graph exists.
        /// </summary>
        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            // Inflated with attachToRoot false, so the fragment manager attaches the returned view
            // to the container.
            view = inflater.Inflate(Resource.Layout.bottom_sheet_sequencer_test_signal_view, container, false);
            graph = view.FindViewById<GraphView>(Resource.Id.graphVoltage);
            graph1 = view.FindViewById<GraphView>(Resource.Id.graphCurrent);
            graph2 = view.FindViewById<GraphView>(Resource.Id.graphDigital);

            chGraph = (CheckBox)view.FindViewById(Resource.Id.chGraph);
            chGraph1 = (CheckBox)view.FindViewById(Resource.Id.chGraph1);
            chGraph2 = (CheckBox)view.FindViewById(Resource.Id.chGraph2);
            cvGraph = (CardView)view.FindViewById(Resource.Id.cvGraph);
            cvGraph1 = (CardView)view.FindViewById(Resource.Id.cvGraph1);
            cvGraph2 = (CardView)view.FindViewById(Resource.Id.cvGraph2);

            imgSignalSetting = (ImageView)view.FindViewById(Resource.Id.imgSignalSetting);


            // All three checkboxes share one handler, which tells them apart by their text.
            chGraph.CheckedChange += ChGraph_CheckedChange;
            chGraph1.CheckedChange += ChGraph_CheckedChange;
            chGraph2.CheckedChange += ChGraph_CheckedChange;
            imgSignalSetting.Click += ImgSignalSetting_Click;


            // These lists are created here rather than in the constructor; the lane rebuild reads
            // and clears them.
            CurrentResultList = new List<TestResultData>();
            snapTimes = new List<double>();

            // Each new view resets the optimize flag to false, replacing what the settings sheet
            // stored.
            OwnerController.SignalViewData.OptimizeAll = false;

            // Manual bounds stop the graphs from fitting their axes to the data, so the X range
            // changes only through code and OnXAxisBoundsChanged.
            graph.Viewport.XAxisBoundsManual = true;
            graph.Viewport.YAxisBoundsManual = true;
            graph.Viewport.Scalable = true;
            graph.Viewport.SetScalableY(true);
            graph1.Viewport.YAxisBoundsManual = true;
            graph1.Viewport.XAxisBoundsManual = true;
            graph1.Viewport.Scalable = true;
            graph1.Viewport.SetScalableY(true);
            // graph2 gets no vertical scaling, so its lane labels stay lined up with their lanes.
            graph2.Viewport.XAxisBoundsManual = true;
            graph2.Viewport.YAxisBoundsManual = true;
            graph2.Viewport.Scalable = true;


            graph.GridLabelRenderer.VerticalAxisTitle = "Voltage Group A(V)";
            graph.GridLabelRenderer.HorizontalAxisTitle = "t/s";
            graph1.GridLabelRenderer.VerticalAxisTitle = "Current";
            graph1.GridLabelRenderer.HorizontalAxisTitle = "t/s";
            graph2.GridLabelRenderer.HorizontalAxisTitle = "t/s";
            // The vertical title is blanks, which keeps space for a title without showing text.
            graph2.GridLabelRenderer.VerticalAxisTitle = "      ";


            staticLabelsFormatter = new StaticLabelsFormatter(graph2);
            // These initial labels give 14 positions, 0..13, and are matched by SetMaxY(13). They
            // are replaced once the lanes are built.
            staticLabelsFormatter.SetVerticalLabels(new string[] { " ", "B1", "B2", "B3", "B4", "B5", "B6", "B7", "B8", "BO1", "BO2", "BO3", "BO4", "B" });
            graph2.GridLabelRenderer.LabelFormatter = staticLabelsFormatter;
            graph2.GridLabelRenderer.SetGridStyle(GridLabelRenderer.GridStyle.Horizontal);
            graph2.Viewport.SetMinY(0);
            graph2.Viewport.SetMaxY(13);

            // All three graphs report to this fragment, so scrolling any one of them moves the
            // others.
            graph.Viewport.OnXAxisBoundsChangedListener = this;
            graph1.Viewport.OnXAxisBoundsChangedListener = this;
            graph2.Viewport.OnXAxisBoundsChangedListener = this;


            // The zero series is fully transparent. It holds points at whole seconds from 0 up to
            // the first frame's timeout without a visible line.
            lineGraphVoltageZero.Color = Android.Graphics.Color.Argb(0, 255, 255, 255);
            lineGraphVoltageZero.Thickness = 5;

            graph.AddSeries(lineGraphVoltageZero);
            graph1.AddSeries(lineGraphVoltageZero);

            // Adds one point per whole second below the first timeout: a TimeOut of 2.5 gives X =
            // 0, 1 and 2.
            for (int i = 0; i < OwnerController.TestNear.FrameList[0].TriggerSetting.TimeOut.Value; i++)
            {
                lineGraphVoltageZero.AppendData(new Com.Jjoe64.Graphview.Series.DataPoint(i, 0), false, 1500);
            }


            LoadData();

            return view;
        }

        /// <summary>
        /// One settings sheet per fragment, reused on every tap.
        /// </summary>
        BottomSheetSignalSetting bottomSheetSignalSetting = new BottomSheetSignalSetting();

        private void ImgSignalSetting_Click(object sender, EventArgs e)
        {
            // IsAdded stops a second tap from showing the same sheet while it is already open.
            if ((!this.bottomSheetSignalSetting.IsAdded))
                this.bottomSheetSignalSetting.Show(SequencerTestActivity.Instance.SupportFragmentManager, this.bottomSheetSignalSetting.Tag);
        }

        private void ChGraph_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;

            if (checkBox.Checked)
            {
                // Unchecking never hides the checkbox itself; only its card is hidden.
                checkBox.Visibility = ViewStates.Visible;
            }

            // The switch matches the checkbox text exactly, so renaming a label in the layout
            // stops its card from toggling.
            switch (checkBox.Text)
            {
                case "Voltage":
                    if (checkBox.Checked)
                        cvGraph.Visibility = ViewStates.Visible;
                    else
                        cvGraph.Visibility = ViewStates.Gone;
                    break;
                case "Current":
                    if (checkBox.Checked)
                        cvGraph1.Visibility = ViewStates.Visible;
                    else
                        cvGraph1.Visibility = ViewStates.Gone;
                    break;
                case "Binary":
                    if (checkBox.Checked)
                        cvGraph2.Visibility = ViewStates.Visible;
                    else
                        cvGraph2.Visibility = ViewStates.Gone;
                    break;
            }
        }

        /// <summary>
        /// Snapshot of the voltage graph; GetBitmap1 and GetBitmap2 take the current and binary
        /// graphs.
        /// </summary>
        public Android.Graphics.Bitmap GetBitmap()
        {
            return graph.TakeSnapshot();
        }

        public Android.Graphics.Bitmap GetBitmap1()
        {
            return graph1.TakeSnapshot();
        }

        public Android.Graphics.Bitmap GetBitmap2()
        {
            return graph2.TakeSnapshot();
        }
        #endregion

        /// <summary>
        /// The visible range is always stored for the next live redraw. All three graphs are synced
        /// to it only when isStartEndTest is false.
        /// </summary>
        public void OnXAxisBoundsChanged(double p0, double p1, Com.Jjoe64.Graphview.Viewport.OnXAxisBoundsChangedListenerReason p2)
        {
            // The range is stored before the sync check, so the next live redraw uses it even when
            // syncing is skipped.
            tminAll = p0;
            tmaxAll = p1;
            // A null activity data or a false flag both allow syncing; only a true isStartEndTest
            // skips it.
            if (sequencerTestActivityData?.isStartEndTest != true)
            {

                // graph2 is synced as well, so the binary lanes follow the same time axis as the
                // analog graphs.
                graph.Viewport.SetMinX(p0);
                graph.Viewport.SetMaxX(p1);

                graph1.Viewport.SetMinX(p0);
                graph1.Viewport.SetMaxX(p1);

                graph2.Viewport.SetMinX(p0);
                graph2.Viewport.SetMaxX(p1);





                // Removing and re-adding the same series makes each graph redraw in the new range.
                graph.RemoveSeries(lineGraphVoltageSeries0);
                graph.RemoveSeries(lineGraphVoltageSeries1);
                graph.RemoveSeries(lineGraphVoltageSeries2);
                graph.RemoveSeries(lineGraphVoltageSeries3);
                graph1.RemoveSeries(lineGraphCurrentSeries0);
                graph1.RemoveSeries(lineGraphCurrentSeries1);
                graph1.RemoveSeries(lineGraphCurrentSeries2);
                graph1.RemoveSeries(lineGraphCurrentSeries3);
                graph1.RemoveSeries(lineGraphCurrentSeries4);
                graph1.RemoveSeries(lineGraphCurrentSeries5);
                for (int i = 0; i < lineGraphBinaryInputOutputSeriesList.Count; i++)
                {
                    graph2.RemoveSeries(lineGraphBinaryInputOutputSeriesList[i]);
                }



                graph.AddSeries(lineGraphVoltageSeries0);
                graph.AddSeries(lineGraphVoltageSeries1);
                graph.AddSeries(lineGraphVoltageSeries2);
                graph.AddSeries(lineGraphVoltageSeries3);
                graph1.AddSeries(lineGraphCurrentSeries0);
                graph1.AddSeries(lineGraphCurrentSeries1);
                graph1.AddSeries(lineGraphCurrentSeries2);
                graph1.AddSeries(lineGraphCurrentSeries3);
                graph1.AddSeries(lineGraphCurrentSeries4);
                graph1.AddSeries(lineGraphCurrentSeries5);
                for (int i = 0; i < lineGraphBinaryInputOutputSeriesList.Count; i++)
                {
                    graph2.AddSeries(lineGraphBinaryInputOutputSeriesList[i]);
                }
            }
        }

        /// <summary>
        /// All lists and series are created here, so the clearing and redraw code can assume they
        /// are non-null. tmaxAll starts at 1, giving the first live window a span of 0..1.
        /// </summary>
        public SignalViewFragment()
        {
            tmaxAll = 1;

            this.lineGraphBinaryInputOutputSeriesList = new List<LineGraphSeries>();

            // Starting objects let the running branch set Value and RMS to zero before any
            // calculation has returned a result.
            signalResultVoltage0 = new SignalResult();
            signalResultVoltage1 = new SignalResult();
            signalResultVoltage2 = new SignalResult();
            signalResultVoltage3 = new SignalResult();
            signalResultCurrent0 = new SignalResult();
            signalResultCurrent1 = new SignalResult();
            signalResultCurrent2 = new SignalResult();
            signalResultCurrent3 = new SignalResult();
            signalResultCurrent4 = new SignalResult();
            signalResultCurrent5 = new SignalResult();

            lineGraphVoltageZero = new LineGraphSeries();
            lineGraphVoltageSeries0 = new LineGraphSeries();
            lineGraphVoltageSeries1 = new LineGraphSeries();
            lineGraphVoltageSeries2 = new LineGraphSeries();
            lineGraphVoltageSeries3 = new LineGraphSeries();
            lineGraphCurrentSeries0 = new LineGraphSeries();
            lineGraphCurrentSeries1 = new LineGraphSeries();
            lineGraphCurrentSeries2 = new LineGraphSeries();
            lineGraphCurrentSeries3 = new LineGraphSeries();
            lineGraphCurrentSeries4 = new LineGraphSeries();
            lineGraphCurrentSeries5 = new LineGraphSeries();

            dataPointVoltageList0 = new List<DataPoint>();
            dataPointVoltageList1 = new List<DataPoint>();
            dataPointVoltageList2 = new List<DataPoint>();
            dataPointVoltageList3 = new List<DataPoint>();
            dataPointCurrentList0 = new List<DataPoint>();
            dataPointCurrentList1 = new List<DataPoint>();
            dataPointCurrentList2 = new List<DataPoint>();
            dataPointCurrentList3 = new List<DataPoint>();
            dataPointCurrentList4 = new List<DataPoint>();
            dataPointCurrentList5 = new List<DataPoint>();
            timeSignalList = new List<double>();

            resetData1 = new Com.Jjoe64.Graphview.Series.DataPoint[0];
            // Starting true lets the first live tick draw.
            stayToWriteOnGraph = true;



            // The numbers passed are capacities, not contents: each of the 12 lists starts empty.
            // The index is the binary channel slot.
            dataPointDigitalList = new List<List<DataPoint>>(12)
            {
                new List<DataPoint>(0),
                new List<DataPoint>(1),
                new List<DataPoint>(2),
                new List<DataPoint>(3),
                new List<DataPoint>(4),
                new List<DataPoint>(5),
                new List<DataPoint>(6),
                new List<DataPoint>(7),
                new List<DataPoint>(8),
                new List<DataPoint>(9),
                new List<DataPoint>(10),
                new List<DataPoint>(11),
            };

        }
    }
}
