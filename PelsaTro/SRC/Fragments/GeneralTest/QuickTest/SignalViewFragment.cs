/*
 * Plots a test's signals on three linked GraphView charts: voltage channels, current channels, and
 * binary input and output contacts drawn as stepped lanes. startDrawSignal picks a time window and
 * calls fillAndDrawSignals. That method samples each active analog channel from the shared
 * SplashActivity.OwnerController, then on the main thread rebuilds the line series and calls
 * CalculateBinaryInputAndOutputPPL, which rebuilds the binary lanes. A pan or zoom on any chart
 * reaches OnXAxisBoundsChanged, which stores the new window for the next live redraw and copies it
 * to the other charts. The stayToWriteOnGraph flag keeps live redraws from overlapping one
 * another.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Jjoe64.Graphview;
using Com.Jjoe64.Graphview.Series;
using System;
using System.Collections.Generic;
using System.Timers;
using PelsaTro.SRC.Activities.GeneralTest.QuickTest;
using PelsaTro.SRC.Activities.Splash;
using System.Linq;
using PelsaTro.SRC.Fragments.Main;
using QuareLia.DataManager;
using LorroVan.Master;
using System.Drawing;
using System.Drawing.Imaging;
using QuareLia;
using static LorroVan.Master.MasterController;
using LorroVan.Room;
using Com.Jjoe64.Graphview.Helper;
using Android.Support.V7.Widget;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    /// <summary>
    /// Implements the X-bound listener so that one fragment instance receives bound changes from
    /// all three charts.
    /// </summary>
    public class SignalViewFragment : Android.Support.V4.App.Fragment, Com.Jjoe64.Graphview.Viewport.IOnXAxisBoundsChangedListener
    {
        #region Properties
        /// <summary>
        /// The fields tminAll and tmaxAll are stored apart from the auto-properties TminAll and
        /// TmaxAll. The fields hold the window last reported by OnXAxisBoundsChanged or reset by
        /// addTminMax. startDrawSignal copies them into the properties for a live redraw.
        /// </summary>
        private double tminAll;
        /// <summary>
        /// TminAll and TmaxAll are the window that the sampling loop and the binary lanes read.
        /// fillAndDrawSignals and DrawDigitalSignalBinary overwrite both with the values the
        /// controller returns through ref.
        /// </summary>
        public double TminAll { get; set; }
        private double tmaxAll = 1;
        public double TmaxAll { get; set; }
        /// <summary>
        /// Times the charts can snap to. Filled by the binary trace builder and reset in
        /// SetTimeArrayAccordingToResultListAndSnapOfTimeArray.
        /// </summary>
        List<double> snapTimes { get; set; }
        /// <summary>
        /// Holds the results of one repetition, picked out of ListResultList by
        /// CalculateBinaryInputAndOutputPPL. When it is empty, the output lanes are drawn from the
        /// planned frame settings instead of recorded values.
        /// </summary>
        private List<TestResultData> CurrentResultList { get; set; }

        /// <summary>
        /// Supplies the per-frame settings used for the planned binary output traces: timeouts,
        /// change-state times, short-circuit masks and toggle links.
        /// </summary>
        public TestInfo TestInfo
        {
            get
            {
                return SplashActivity.OwnerController.FinalTestInfo;
            }
        }

        /// <summary>
        /// When true, the binary input lanes and their labels are left out, and the output lanes
        /// are drawn from the planned settings even if results exist.
        /// </summary>
        private bool StateTypeIsCurrentState
        {
            get
            {
                return SplashActivity.OwnerController.StateTypeIsCurrentState;
            }
        }
        /// <summary>
        /// Holds every recorded result row. Each row carries a repetition number, a total time, and
        /// the binary output and trip values at that time.
        /// </summary>
        public List<TestResultData> ListResultList
        {
            get
            {
                return SplashActivity.OwnerController.TestNear.ResultDataList;
            }
        }
        /// <summary>
        /// Returns the same object as SplashActivity.OwnerController; the class reads the
        /// controller through both forms.
        /// </summary>
        private LorroVan.AMProSequencer.AMProSequencerController OwnerController
        {
            get
            {
                return SplashActivity.OwnerController;
            }
        }
        #endregion

        /// <summary>
        /// graph receives the voltage series, graph1 the current series and graph2 the binary
        /// lanes, going by the axis titles and series each is given.
        /// </summary>
        public GraphView graph;
        public GraphView graph1;
        public GraphView graph2;
        public static Android.Graphics.Bitmap image4;
        /// <summary>
        /// Each checkbox shows or hides the card around one chart. ChGraph_CheckedChange tells the
        /// checkboxes apart by their displayed text.
        /// </summary>
        public CheckBox chGraph;
        public CheckBox chGraph1;
        public CheckBox chGraph2;
        public CheckBox chOptimization;
        private Android.Support.V7.Widget.CardView cvGraph;
        private Android.Support.V7.Widget.CardView cvGraph1;
        private Android.Support.V7.Widget.CardView cvGraph2;
        public string reportFileName;
        public QuickTestActivityData quickTestActivityData;
        public bool afterTestFlag;
        private ImageView imgSignalSetting;
        private View view;
        /// <summary>
        /// One sheet instance is reused for every tap on the settings icon, which is why
        /// ImgSignalSetting_Click checks IsAdded before showing it.
        /// </summary>
        private BottomSheetSignalSetting bottomSheetSignalSetting = new BottomSheetSignalSetting();
        /// <summary>
        /// Set to false while fillAndDrawSignals is sampling or its main-thread rebuild is pending.
        /// While it is false, startDrawSignal(false) drops live redraws, so only one rebuild is in
        /// flight at a time. It returns to true in the rebuild's finally block or in the outer
        /// catch.
        /// </summary>
        private bool stayToWriteOnGraph = true;

        /// <summary>
        /// quickTestActivityData is stored in a field rather than in Arguments, so it is set only
        /// on instances made here. OnXAxisBoundsChanged allows for it being null.
        /// </summary>
        public static SignalViewFragment NewInstance(QuickTestActivityData quickTestActivityData)
        {
            return new SignalViewFragment { quickTestActivityData = quickTestActivityData, Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflates the layout, binds the views and configures the charts. The point lists and
            // snapTimes start empty for each new view.
            view = inflater.Inflate(Resource.Layout.SignalView_Layout, container, false);


            graph = view.FindViewById<GraphView>(Resource.Id.graph);
            graph1 = view.FindViewById<GraphView>(Resource.Id.graph1);
            graph2 = view.FindViewById<GraphView>(Resource.Id.graph2);
            chGraph = view.FindViewById<CheckBox>(Resource.Id.chGraph);
            chGraph1 = view.FindViewById<CheckBox>(Resource.Id.chGraph1);
            chGraph2 = view.FindViewById<CheckBox>(Resource.Id.chGraph2);
            cvGraph = view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvGraph);
            cvGraph1 = view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvGraph1);
            cvGraph2 = view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cvGraph2);
            imgSignalSetting = view.FindViewById<ImageView>(Resource.Id.imgSignalSetting);

            // All three checkboxes share one handler, which distinguishes them by their Text.
            chGraph.CheckedChange += ChGraph_CheckedChange;
            chGraph1.CheckedChange += ChGraph_CheckedChange;
            chGraph2.CheckedChange += ChGraph_CheckedChange;
            imgSignalSetting.Click += ImgSignalSetting_Click;

            CurrentResultList = new List<TestResultData>();
            snapTimes = new List<double>();

            // OptimizeAll is switched off on the shared controller every time the view is created.
            OwnerController.SignalViewData.OptimizeAll = false;

            // Manual bounds stop each chart from fitting its axes to the data. The X window is set
            // instead by startDrawSignal, OnXAxisBoundsChanged and, for graph2's maximum,
            // CalculateBinaryInputAndOutputPPL.
            graph.Viewport.XAxisBoundsManual = true;
            graph.Viewport.YAxisBoundsManual = true;
            graph.Viewport.Scalable = true;
            graph.Viewport.SetScalableY(true);

            graph1.Viewport.YAxisBoundsManual = true;
            graph1.Viewport.XAxisBoundsManual = true;
            graph1.Viewport.Scalable = true;
            graph1.Viewport.SetScalableY(true);

            // graph2 is scalable in X only. Its Y range stays fixed to the lane label count: 0 to
            // 13 here, and later one less than the number of rebuilt labels.
            graph2.Viewport.XAxisBoundsManual = true;
            graph2.Viewport.YAxisBoundsManual = true;
            graph2.Viewport.Scalable = true;

            // The analog charts are labelled Voltage Group A(V) and Current. graph2's vertical
            // title is blank spaces because its lane labels take that role.
            graph.GridLabelRenderer.VerticalAxisTitle = "Voltage Group A(V)";
            graph.GridLabelRenderer.HorizontalAxisTitle = "t/s";


            graph1.GridLabelRenderer.VerticalAxisTitle = "Current";
            graph1.GridLabelRenderer.HorizontalAxisTitle = "t/s";

            graph2.GridLabelRenderer.HorizontalAxisTitle = "t/s";
            graph2.GridLabelRenderer.VerticalAxisTitle = "      ";
            // Placeholder labels until CalculateBinaryInputAndOutputPPL rebuilds them from
            // the active contacts. 14 labels map to Y 0–13, matching SetMaxY(13).
            staticLabelsFormatter = new StaticLabelsFormatter(graph2);
            staticLabelsFormatter.SetVerticalLabels(new string[] { " ", "B1", "B2", "B3", "B4", "B5", "B6", "B7", "B8", "BO1", "BO2", "BO3", "BO4", "B" });
            graph2.GridLabelRenderer.LabelFormatter = staticLabelsFormatter;
            graph2.GridLabelRenderer.SetGridStyle(GridLabelRenderer.GridStyle.Horizontal);
            graph2.Viewport.SetMinY(0);
            graph2.Viewport.SetMaxY(13);

            // The same listener is set on all three viewports, so whichever chart the user moves,
            // OnXAxisBoundsChanged receives the new window.
            graph.Viewport.OnXAxisBoundsChangedListener = this;
            graph1.Viewport.OnXAxisBoundsChangedListener = this;
            graph2.Viewport.OnXAxisBoundsChangedListener = this;

            // Android's ParseColor reads #AARRGGBB, so alpha 00 makes this series invisible. The
            // same series object is added to both graph and graph1.
            lineGraphVoltageZero.Color = Android.Graphics.Color.ParseColor("#00FFFFFF");
            lineGraphVoltageZero.Thickness = 5;
            graph.AddSeries(lineGraphVoltageZero);
            graph1.AddSeries(lineGraphVoltageZero);

            // Adds one point at Y 0 for each whole number from 0 up to, but not including, the
            // first frame's trigger timeout. A timeout of 5 gives X values 0, 1, 2, 3 and 4. A
            // timeout of 0 or less adds no points.
            for (int i = 0; i < OwnerController.TestNear.FrameList[0].TriggerSetting.TimeOut.Value; i++)
            {
                lineGraphVoltageZero.AppendData(new DataPoint(i, 0), false, 1500);
            }

            return view;
        }

        private void ImgSignalSetting_Click(object sender, EventArgs e)
        {
            // Checking IsAdded keeps the same sheet instance from being shown again while it is
            // already attached, which the fragment manager would reject.
            if (bottomSheetSignalSetting.IsAdded == false)
                bottomSheetSignalSetting.Show(QuickTestActivity.Instance.SupportFragmentManager, bottomSheetSignalSetting.Tag);
        }

        private void ChGraph_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var check = sender as CheckBox;
            // This if governs only the Visibility line below it. The switch runs on both check and
            // uncheck.
            if (check.Checked)
                check.Visibility = ViewStates.Visible;
                // Matching is on the checkbox's displayed text, so the texts must be exactly
                // Voltage, Current and Binary; any other text changes nothing. Gone removes the
                // card from the layout, so the remaining cards take its space.
                switch (check.Text)
                {
                    case "Voltage":
                        if (check.Checked == false)
                        {
                            cvGraph.Visibility = ViewStates.Gone;

                        }
                        else
                        {
                            cvGraph.Visibility = ViewStates.Visible;

                        }
                        break;
                    case "Current":
                        if (check.Checked == false)
                        {
                            cvGraph1.Visibility = ViewStates.Gone;

                        }
                        else
                        {
                            cvGraph1.Visibility = ViewStates.Visible;

                        }
                        break;
                    case "Binary":
                        if (check.Checked == false)
                        {
                            cvGraph2.Visibility = ViewStates.Gone;

                        }
                        else
                        {
                            cvGraph2.Visibility = ViewStates.Visible;

                        }
                        break;

                }
            
        }

        #region Public Method
        /// <summary>
        /// Redraws as a finished test. The current window width is slid to end at the controller's
        /// total result time, and the higher point count is used.
        /// </summary>
        public void LoadData()
        {            
            startDrawSignal(true);
        }

        /// <summary>
        /// Detaches every series from the three charts and empties each one with a zero-length
        /// array, leaving the charts blank until the next draw. The zero series is emptied after
        /// each of its two detaches, and both calls act on the same object.
        /// </summary>
        public void ClearAll()
        {
            // ClearFocus only drops input focus. The series are cleared by the removals that
            // follow.
            graph.ClearFocus();
            graph1.ClearFocus();
            graph2.ClearFocus();

            graph.RemoveSeries(lineGraphVoltageZero);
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

            // The binary lane list changes size with the active contacts, so its series are
            // removed in a loop rather than by name.
            for (int i = 0; i < lineGraphBinaryInputOutputSeriesList.Count; i++)
            {
                graph2.RemoveSeries(lineGraphBinaryInputOutputSeriesList[i]);
                lineGraphBinaryInputOutputSeriesList[i].ResetData(resetData1);
            }
        }

        /// <summary>
        /// Sets the Y ceiling of each analog chart to 1.5 times the amplitude maximum of the first
        /// fragment of the first frame; a maximum of 100 gives a ceiling of 150. It then resets the
        /// stored window fields to 0 to 1, not the properties, so the next startDrawSignal(false)
        /// starts from that window.
        /// </summary>
        public void addTminMax() {

            graph.Viewport.SetMaxY(OwnerController.TestNear.FrameList[0].FragList[0].Va1_Amplitude.Max * 1.5);
            graph1.Viewport.SetMaxY(OwnerController.TestNear.FrameList[0].FragList[0].Ia1_Amplitude.Max * 1.5);

            this.tminAll = 0;
            this.tmaxAll = 1;
        }

        /// <summary>
        /// One point list per analog channel, filled by fillAndDrawSignals' sampling loop and then
        /// sorted and appended by its main-thread rebuild. Each suffix matches the channel's
        /// ChannelsForDTBL index.
        /// </summary>
        private List<DataPoint> dataPointVoltageList0 = new List<DataPoint>();
        private List<DataPoint> dataPointVoltageList1 = new List<DataPoint>();
        private List<DataPoint> dataPointVoltageList2 = new List<DataPoint>();
        private List<DataPoint> dataPointVoltageList3 = new List<DataPoint>();
        private List<DataPoint> dataPointCurrentList0 = new List<DataPoint>();
        private List<DataPoint> dataPointCurrentList1 = new List<DataPoint>();
        private List<DataPoint> dataPointCurrentList2 = new List<DataPoint>();
        private List<DataPoint> dataPointCurrentList3 = new List<DataPoint>();
        private List<DataPoint> dataPointCurrentList4 = new List<DataPoint>();
        private List<DataPoint> dataPointCurrentList5 = new List<DataPoint>();
        private List<double> timeSignalList = new List<double>();
        /// <summary>
        /// Holds the last sample per channel. Because these are fields, a sample that is not
        /// calculated is zeroed in place and plots at 0.
        /// </summary>
        SignalResult signalResultVoltage0 = new SignalResult();
        SignalResult signalResultVoltage1 = new SignalResult();
        SignalResult signalResultVoltage2 = new SignalResult();
        SignalResult signalResultVoltage3 = new SignalResult();
        SignalResult signalResultCurrent0 = new SignalResult();
        SignalResult signalResultCurrent1 = new SignalResult();
        SignalResult signalResultCurrent2 = new SignalResult();
        SignalResult signalResultCurrent3 = new SignalResult();
        SignalResult signalResultCurrent4 = new SignalResult();
        SignalResult signalResultCurrent5 = new SignalResult();
        /// <summary>
        /// These are the series the charts draw. fillAndDrawSignals replaces each one with a new
        /// object on every rebuild, so removing a series from its chart has to happen before its
        /// field is reassigned, as the rebuild does.
        /// </summary>
        LineGraphSeries lineGraphVoltageZero = new LineGraphSeries();
        LineGraphSeries lineGraphVoltageSeries0 = new LineGraphSeries();
        LineGraphSeries lineGraphVoltageSeries1 = new LineGraphSeries();
        LineGraphSeries lineGraphVoltageSeries2 = new LineGraphSeries();
        LineGraphSeries lineGraphVoltageSeries3 = new LineGraphSeries();
        LineGraphSeries lineGraphCurrentSeries0 = new LineGraphSeries();
        LineGraphSeries lineGraphCurrentSeries1 = new LineGraphSeries();
        LineGraphSeries lineGraphCurrentSeries2 = new LineGraphSeries();
        LineGraphSeries lineGraphCurrentSeries3 = new LineGraphSeries();
        LineGraphSeries lineGraphCurrentSeries4 = new LineGraphSeries();
        LineGraphSeries lineGraphCurrentSeries5 = new LineGraphSeries();
        StaticLabelsFormatter staticLabelsFormatter;
        /// <summary>
        /// A zero-length array passed to ResetData to empty a series.
        /// </summary>
        DataPoint[] resetData1 = new DataPoint[0];
        /// <summary>
        /// Holds the white baseline series plus one series per continuous high run of each binary
        /// contact. CalculateBinaryInputAndOutputPPL rebuilds it on every call.
        /// </summary>
        List<LineGraphSeries> lineGraphBinaryInputOutputSeriesList = new List<LineGraphSeries>();


        /// <summary>
        /// With isTestFinish true it always draws, keeping the current width but sliding the window
        /// to end at TotalTimeResult. With false it draws only when no draw is pending. It then
        /// uses the window last reported by the charts, sliding it to the current total time only
        /// while the test is running.
        /// </summary>
        public async void startDrawSignal(bool isTestFinish)
        {
            if (isTestFinish)
            {
                // Final draws set SignalViewData.NumberOfPointInGraph to 1200; live draws below
                // set 120.
                SplashActivity.OwnerController.SignalViewData.NumberOfPointInGraph = 1200;
                TminAll = 0;

                TmaxAll = graph.Viewport.GetMaxX(false);
                // TminAll was just set to 0, so timeDiff equals the chart's current viewport
                // maximum. With a maximum X of 3 and a TotalTimeResult of 10, the window becomes 7
                // to 10: the same width, ending at the last recorded time.
                double timeDiff = TmaxAll - TminAll;
                TmaxAll = SplashActivity.OwnerController.TotalTimeResult;
                TminAll = TmaxAll - timeDiff;
                // Only the analog charts are moved here. graph2's maximum X is set later by
                // CalculateBinaryInputAndOutputPPL.
                graph.Viewport.SetMinX(TminAll);
                graph.Viewport.SetMaxX(TmaxAll);

                graph1.Viewport.SetMinX(TminAll);
                graph1.Viewport.SetMaxX(TmaxAll);

                this.fillAndDrawSignals(TminAll, TmaxAll);
            }
            else
            {
                // While a previous draw has not finished, the call is dropped, not queued.
                if (this.stayToWriteOnGraph)
                {
                    SplashActivity.OwnerController.SignalViewData.NumberOfPointInGraph = 120;
                    // Starts from the window last stored by OnXAxisBoundsChanged or addTminMax.
                    // Before either has run, the window is 0 to 1 from the field initialisers.
                    TminAll = this.tminAll;

                    TmaxAll = this.tmaxAll;

                    // While the test runs, the view follows it: a window of 0 to 2 with a
                    // TotalTimeResult of 5 becomes 3 to 5. When the test is not running, the
                    // stored window is drawn unchanged.
                    if (SplashActivity.OwnerController.IsTestRunning)
                    {
                        double timeDiff = TmaxAll - TminAll;
                        TmaxAll = SplashActivity.OwnerController.TotalTimeResult;
                        TminAll = TmaxAll - timeDiff;
                        graph.Viewport.SetMinX(TminAll);
                        graph.Viewport.SetMaxX(TmaxAll);

                        graph1.Viewport.SetMinX(TminAll);
                        graph1.Viewport.SetMaxX(TmaxAll);
                    }
                    this.fillAndDrawSignals(TminAll, TmaxAll);
                }
            }
        }

        /// <summary>
        /// Samples every active analog channel across the window on the calling thread. It then
        /// posts the series rebuild and the binary lane rebuild to the main thread.
        /// </summary>
        private void fillAndDrawSignals(double tminAll, double tmaxAll)
        {
            try
            {
                // Cleared before any work, so startDrawSignal(false) calls made in the meantime
                // are dropped.
                this.stayToWriteOnGraph = false;

                // Each fill starts from empty point lists. timeSignalList is cleared along with
                // them.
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
                timeSignalList.Clear();

                // The controller receives the current window by ref and may change it. The values
                // it returns become TminAll and TmaxAll for the sampling below.
                double tminAll2 = TminAll, tmaxAll2 = TmaxAll, start = 0, end = 0;
                SplashActivity.OwnerController.CalculateTminAllTmaxAllAndStartTimeTotalEndTimeTotal(false, ref tminAll2, ref tmaxAll2, ref start, ref end);
                TminAll = tminAll2;
                TmaxAll = tmaxAll2;
                // Called before sampling. Each sample call below adds the controller's
                // StartTimeForCurrentState to the sample time.
                SplashActivity.OwnerController.CalculateTimeArrayAndStartTimeForCurrentState(false);

                for (int i = 0; i < SplashActivity.OwnerController.NumberOfPointInGraph; i++)
                    {
                        // Spreads N samples evenly from TminAll, stopping one step short of
                        // TmaxAll, and shifts each by PrefTime. With a window of 0 to 2, N of 120
                        // and PrefTime 0.1, sample 1 is 0 + 2/120 × 1 + 0.1 ≈ 0.1167, and it is
                        // drawn at X ≈ 0.0167 once PrefTime is taken off again.
                        var time2 = TminAll + (TmaxAll - TminAll) / SplashActivity.OwnerController.NumberOfPointInGraph * i + SplashActivity.OwnerController.PrefTime;
                        // An exception in any channel skips the remaining channels for this time
                        // point only; the loop continues with the next time.
                        try
                        {

                            // Each of the ten channel blocks repeats the same gate. A real sample
                            // is taken only when ShowActualValue is on, the test is running,
                            // finished or in error, the near test has actual analog data, and the
                            // time lies within the recorded run. Otherwise the point plots at 0.
                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            // Inside the enclosing check at least one of the three
                                            // flags is true, so the first half of this condition
                                            // is false and only the time test counts. Samples
                                            // later than TotalTimeResult + PrefTime leave
                                            // isCalculated false and plot at 0.
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                // Controller channel numbers are 0–3 for the voltage
                                                // channels and 6–11 for the current channels (see
                                                // the current blocks). The step passed is span / (N
                                                // - 1), not the span / N used for time2. Only this
                                                // channel passes BothRMSINS.all and false as the
                                                // tenth argument; the other nine pass None and true.
                                                signalResultVoltage0 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 0, -1, BothRMSINS.all, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, false, false, false);
                                                isCalculated = true;

                                            }
                                        }

                                    }
                                }
                                // Zeroing the stored result in place makes a channel without data
                                // draw a flat line at 0.
                                if (!isCalculated)
                                    signalResultVoltage0.Value = signalResultVoltage0.RMS = 0;

                                // X is time2 minus PrefTime, which puts the point on the chart's
                                // time axis. IsRMS selects the RMS or the instantaneous value.
                                // This channel's value alone is rounded to two decimals.
                                dataPointVoltageList0.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, Math.Round(SplashActivity.OwnerController.IsRMS ? signalResultVoltage0.RMS : signalResultVoltage0.Value, 2)));
                            }


                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                // Same gate as channel 0. The value is plotted
                                                // without rounding.
                                                signalResultVoltage1 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 1, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, true, false, false);
                                                isCalculated = true;
                                            }
                                        }

                                    }
                                }
                                if (!isCalculated)
                                    signalResultVoltage1.Value = signalResultVoltage1.RMS = 0;
                                dataPointVoltageList1.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, (SplashActivity.OwnerController.IsRMS ? signalResultVoltage1.RMS : signalResultVoltage1.Value)));
                            }

                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                signalResultVoltage2 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 2, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, true, false, false);
                                                isCalculated = true;
                                            }
                                        }

                                    }
                                }
                                if (!isCalculated)
                                    signalResultVoltage2.Value = signalResultVoltage2.RMS = 0;
                                dataPointVoltageList2.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, (SplashActivity.OwnerController.IsRMS ? signalResultVoltage2.RMS : signalResultVoltage2.Value)));
                            }

                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                signalResultVoltage3 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 3, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, true, false, false);
                                                isCalculated = true;
                                            }
                                        }

                                    }
                                }
                                if (!isCalculated)
                                    signalResultVoltage3.Value = signalResultVoltage3.RMS = 0;
                                dataPointVoltageList3.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, (SplashActivity.OwnerController.IsRMS ? signalResultVoltage3.RMS : signalResultVoltage3.Value)));
                            }

                            // Current channel k is requested as controller channel 6 + k, so
                            // ChannelsForDTBL index 0 here maps to channel 6 and index 5 to
                            // channel 11.
                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                signalResultCurrent0 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 6, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, true, false, false);
                                                isCalculated = true;
                                            }
                                        }

                                    }
                                }
                                if (!isCalculated)
                                    signalResultCurrent0.Value = signalResultCurrent0.RMS = 0;
                                // The current points are collected the same way as the voltage
                                // points, with X shifted back by PrefTime.
                                dataPointCurrentList0.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, (SplashActivity.OwnerController.IsRMS ? signalResultCurrent0.RMS : signalResultCurrent0.Value)));
                            }

                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                signalResultCurrent1 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 7, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, true, false, false);
                                                isCalculated = true;
                                            }
                                        }

                                    }
                                }
                                if (!isCalculated)
                                    signalResultCurrent1.Value = signalResultCurrent1.RMS = 0;
                                dataPointCurrentList1.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, (SplashActivity.OwnerController.IsRMS ? signalResultCurrent1.RMS : signalResultCurrent1.Value)));
                            }

                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                signalResultCurrent2 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 8, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, true, false, false);
                                                isCalculated = true;
                                            }
                                        }

                                    }
                                }
                                if (!isCalculated)
                                    signalResultCurrent2.Value = signalResultCurrent2.RMS = 0;
                                dataPointCurrentList2.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, (SplashActivity.OwnerController.IsRMS ? signalResultCurrent2.RMS : signalResultCurrent2.Value)));
                            }

                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                signalResultCurrent3 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 9, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, true, false, false);
                                                isCalculated = true;
                                            }
                                        }

                                    }
                                }
                                if (!isCalculated)
                                    signalResultCurrent3.Value = signalResultCurrent3.RMS = 0;
                                dataPointCurrentList3.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, (SplashActivity.OwnerController.IsRMS ? signalResultCurrent3.RMS : signalResultCurrent3.Value)));
                            }

                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                signalResultCurrent4 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 10, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, true, false, false);
                                                isCalculated = true;
                                            }
                                        }

                                    }
                                }
                                if (!isCalculated)
                                    signalResultCurrent4.Value = signalResultCurrent4.RMS = 0;
                                dataPointCurrentList4.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, (SplashActivity.OwnerController.IsRMS ? signalResultCurrent4.RMS : signalResultCurrent4.Value)));
                            }

                            if (SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Active)
                            {
                                bool isCalculated = false;
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue)
                                {
                                    if (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning)
                                    {

                                        if (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0)
                                        {
                                            if (SplashActivity.OwnerController.IsResultReady == false && SplashActivity.OwnerController.HaveError == false && SplashActivity.OwnerController.IsTestRunning == false || time2 <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime)
                                            {

                                                signalResultCurrent5 = SplashActivity.OwnerController.CalculatePointByTimeAnySignal(SignalViewCalculateType.Analog, 11, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS, time2 + SplashActivity.OwnerController.StartTimeForCurrentState, (TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1), -1, false, true, false, false);
                                                isCalculated = true;
                                            }
                                        }

                                    }
                                }
                                if (!isCalculated)
                                    signalResultCurrent5.Value = signalResultCurrent5.RMS = 0;
                                dataPointCurrentList5.Add(new DataPoint(time2 - SplashActivity.OwnerController.PrefTime, (SplashActivity.OwnerController.IsRMS ? signalResultCurrent5.RMS : signalResultCurrent5.Value)));
                            }

                        }
                        catch (Exception)
                        {
                        }
                    }

                // Series are rebuilt on the main thread. The point lists filled above must not be
                // cleared before this runs, and a new fillAndDrawSignals is held off by
                // stayToWriteOnGraph until it does.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    // Old series are detached while the fields still refer to them. Once the
                    // fields are reassigned below, those objects could no longer be reached for
                    // removal.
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

                    // New series objects for each rebuild, so points from an earlier window never
                    // mix with new ones.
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
                    lineGraphVoltageZero.Color = Android.Graphics.Color.ParseColor("#00FFFFFF");
                    lineGraphVoltageZero.Thickness = 5;
                    // Voltage and current channels 0 to 3 share colors by index, and current
                    // channels 4 and 5 have their own. Only the voltage series are given thickness
                    // 5.
                    lineGraphVoltageSeries0.Color = Android.Graphics.Color.Lime;
                    lineGraphVoltageSeries0.Thickness = 5;
                    lineGraphVoltageSeries1.Color = Android.Graphics.Color.ParseColor("#FA4D57");
                    lineGraphVoltageSeries1.Thickness = 5;
                    lineGraphVoltageSeries2.Color = Android.Graphics.Color.ParseColor("#FFCF40");
                    lineGraphVoltageSeries2.Thickness = 5;
                    lineGraphVoltageSeries3.Color = Android.Graphics.Color.ParseColor("#A86855");
                    lineGraphVoltageSeries3.Thickness = 5;
                    lineGraphCurrentSeries0.Color = Android.Graphics.Color.Lime;
                    lineGraphCurrentSeries1.Color = Android.Graphics.Color.ParseColor("#FA4D57");
                    lineGraphCurrentSeries2.Color = Android.Graphics.Color.ParseColor("#FFCF40");
                    lineGraphCurrentSeries3.Color = Android.Graphics.Color.ParseColor("#A86855");
                    lineGraphCurrentSeries4.Color = Android.Graphics.Color.ParseColor("#EC7063");
                    lineGraphCurrentSeries5.Color = Android.Graphics.Color.ParseColor("#3498DB");

                    // Sorting keeps X ascending, the order GraphView's AppendData expects. The
                    // sampling loop already produces ascending times whenever TmaxAll exceeds
                    // TminAll.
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

                    // Passing false to AppendData keeps the viewport from scrolling to the end,
                    // and 1500 caps the points kept per series. The 1200 points of a final draw
                    // fit under that cap.
                    for (int i = 0; i < dataPointVoltageList0.Count; i++)
                    {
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

                    // The series are attached after they are filled. A channel that is inactive is
                    // still attached, as an empty series.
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

                    // The finally block releases the draw flag even if the binary rebuild throws,
                    // so live redraws can resume.
                    try
                    {
                        CalculateBinaryInputAndOutputPPL();
                    }
                    finally
                    {
                        this.stayToWriteOnGraph = true;
                    }

                });
            }
            catch
            {
                // Reached when something throws before or during the post to the main thread. The
                // rebuild will then not release the flag, so it is released here.
                this.stayToWriteOnGraph = true;
            }
        }

        /// <summary>
        /// Twelve point lists, one per binary contact index; the numbers passed to the constructors
        /// are initial capacities, not contents. Indexes below Constants.BinaryOutputCount hold
        /// outputs, and the rest hold inputs.
        /// </summary>
        List<List<DataPoint>> dataPointDigitalList = new List<List<DataPoint>>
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
            new List<DataPoint>(11)
        };

        /// <summary>
        /// Lane number of the contact being built, counting up from 1 for the first included
        /// contact from the highest index down. A lane's low level is Y = lane and its high level
        /// is Y = lane + 0.25.
        /// </summary>
        int countersignalDigital;

        /// <summary>
        /// Builds a stepped trace for each included binary contact, then cuts each trace's high
        /// runs into thick series on graph2. Outputs come from the planned frame settings when
        /// there are no results or in current-state mode, and from recorded output values
        /// otherwise. Inputs come from recorded trip values. It modifies graph2, so it has to run
        /// on the main thread, as fillAndDrawSignals arranges.
        /// </summary>
        public void CalculateBinaryInputAndOutputPPL()
        {
            for (int i = 0; i < dataPointDigitalList.Count; i++)
            {
                dataPointDigitalList[i].Clear();
            }



            double start1sttime, start2ndtime;


            // When results exist, the repetition shown is the controller's CurrentRepNumber, or,
            // when that is -1, the repetition of the last row.
            if (ListResultList.Count > 0)
            {
                if (SplashActivity.OwnerController == null || SplashActivity.OwnerController.CurrentRepNumber == -1)
                {
                    int cur = ListResultList.Last().RepetitionNumber;
                    // If the last row's repetition number is 10000 or more and an earlier row
                    // exists, the second-to-last row's repetition is used instead. For rows with
                    // repetitions 1, 1, 2, 10000, that picks 2.
                    if (cur >= 10000 && ListResultList.Count > 1)
                    {
                        cur = ListResultList[ListResultList.Count - 2].RepetitionNumber;
                    }
                    CurrentResultList = ListResultList.FindAll(r => r.RepetitionNumber == cur);

                }
                else
                    CurrentResultList = ListResultList.FindAll(r => r.RepetitionNumber == SplashActivity.OwnerController.CurrentRepNumber);
            }

            else
            {
                // With no results the list is emptied, which sends the output lanes down the
                // planned-settings path.
                CurrentResultList.Clear();
            }

            start2ndtime = -SplashActivity.OwnerController.PrefTime;

             countersignalDigital = 0;
            // Contacts are visited from the highest index down, so the highest included index gets
            // lane 1. An output is included when its target is used. An input is included when its
            // target is used, ShowResult is on, and the view is not in current-state mode. Input
            // settings are read at index i - 4.
            for (int i = Constants.BinaryOutputCount + Constants.BinaryInputCount - 1; i >= 0; i--)
                if (i < Constants.BinaryOutputCount && SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[i].Target != BinaryOutputContactTargets.Not_Used ||
                    i >= Constants.BinaryOutputCount && SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i - 4].Target != BinaryInputContactTargets.Not_Used &&
                    SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i - 4].ShowResult && StateTypeIsCurrentState == false)
                {
                    countersignalDigital++;
                    if (i < Constants.BinaryOutputCount)
                    {
                        // Every output trace starts at X = -PrefTime on its low level. The
                        // toggle-copy step later reads this first point's Y as the lane's
                        // baseline.
                        dataPointDigitalList[i].Add(new DataPoint(-SplashActivity.OwnerController.PrefTime, countersignalDigital));
                        snapTimes.Add(-SplashActivity.OwnerController.PrefTime);
                        start2ndtime = -SplashActivity.OwnerController.PrefTime;
                        if (CurrentResultList.Count == 0 || StateTypeIsCurrentState)
                        {

                            // One pass per frame. start2ndtime accumulates TimeArray, so it holds
                            // the frame's end, and the frame starts TimeOut earlier.
                            for (int j = 0; j < SplashActivity.OwnerController.TestNear.FrameList.Count; j++)
                            {
                                start2ndtime += SplashActivity.OwnerController.TestNear.TimeArray[j];

                                // A frame is drawn from its change-state times unless it is a
                                // transient frame whose contact has a non-empty Transient entry.
                                // Such frames add no points to the trace.
                                if (TestInfo.FrameInfoList[j].FrameType != FrameType.Transient ||
                                    string.IsNullOrEmpty(SplashActivity.OwnerController.TestNear.FrameList[j].OriginalComtrade.BinOutConfig.BinaryOutputContacts[i].Transient))
                                {

                                    // Bit i of the frame's short-circuit mask sets the starting
                                    // level: 0 starts low and 1 starts high (lane + 0.25). Each
                                    // distinct change-state time then flips the level.
                                    int isShortCircuit = ((TestInfo.FrameInfoList[j].BinOutShortCircuitContacts >> i) & 1) == 1 ? 1 : 0;
                                    // Six edge times: [0] is the frame start and [5] the frame
                                    // end. Entries [1] to [4] are the cumulative change-state
                                    // times 1 to 4 measured from the start, each capped at the
                                    // end. Times past the end collapse onto [5].
                                    double[] vaguetimearray = new double[6];
                                    vaguetimearray[0] = start2ndtime - TestInfo.FrameInfoList[j].TimeOut;
                                    vaguetimearray[5] = start2ndtime;
                                    vaguetimearray[1] = Math.Min(start2ndtime - TestInfo.FrameInfoList[j].TimeOut + TestInfo.FrameInfoList[j].BinOutChangeState1[i], vaguetimearray[5]);
                                    vaguetimearray[2] = Math.Min(start2ndtime - TestInfo.FrameInfoList[j].TimeOut + TestInfo.FrameInfoList[j].BinOutChangeState1[i] + TestInfo.FrameInfoList[j].BinOutChangeState2[i], vaguetimearray[5]);
                                    vaguetimearray[3] = Math.Min(start2ndtime - TestInfo.FrameInfoList[j].TimeOut + TestInfo.FrameInfoList[j].BinOutChangeState1[i] + TestInfo.FrameInfoList[j].BinOutChangeState2[i] + TestInfo.FrameInfoList[j].BinOutChangeState3[i], vaguetimearray[5]);
                                    vaguetimearray[4] = Math.Min(start2ndtime - TestInfo.FrameInfoList[j].TimeOut + TestInfo.FrameInfoList[j].BinOutChangeState1[i] + TestInfo.FrameInfoList[j].BinOutChangeState2[i] + TestInfo.FrameInfoList[j].BinOutChangeState3[i] + TestInfo.FrameInfoList[j].BinOutChangeState4[i], vaguetimearray[5]);
                                    // Each branch tests the first adjacent pair of edges that
                                    // coincide, so exactly one branch applies. The trace flips at
                                    // every distinct edge before that pair, and every branch
                                    // closes with a point at [5] on the lane, so the next frame
                                    // starts low.
                                    if (vaguetimearray[0] == vaguetimearray[1])
                                    {
                                        // [0] equals [1], so the level set by the mask holds for
                                        // the whole frame.
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[0], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital));
                                    }
                                    else if (vaguetimearray[0] != vaguetimearray[1] && vaguetimearray[1] == vaguetimearray[2])
                                    {
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[0], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[1], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[1], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital));
                                    }
                                    else if (vaguetimearray[0] != vaguetimearray[1] && vaguetimearray[1] != vaguetimearray[2] && vaguetimearray[2] == vaguetimearray[3])
                                    {
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[0], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[1], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[1], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[2], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[2], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital));
                                    }
                                    else if (vaguetimearray[0] != vaguetimearray[1] && vaguetimearray[1] != vaguetimearray[2] && vaguetimearray[2] != vaguetimearray[3] && vaguetimearray[3] == vaguetimearray[4])
                                    {
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[0], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[1], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[1], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[2], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[2], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[3], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[3], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital));
                                    }
                                    else if (vaguetimearray[0] != vaguetimearray[1] && vaguetimearray[1] != vaguetimearray[2] && vaguetimearray[2] != vaguetimearray[3] && vaguetimearray[3] != vaguetimearray[4])
                                    {
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[0], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[1], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[1], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[2], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[2], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[3], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[3], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[4], countersignalDigital + (0.25) * (1 - isShortCircuit)));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[4], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital + (0.25) * isShortCircuit));
                                        dataPointDigitalList[i].Add(new DataPoint(vaguetimearray[5], countersignalDigital));
                                    }
                                    // All six edge times become snap targets, including duplicates
                                    // created by capping.
                                    for (int k = 0; k < 6; k++)
                                    {
                                        snapTimes.Add(vaguetimearray[k]);
                                    }
                                }
                            }
                        }
                        else
                        {

                            // Recorded path. Row 0 is skipped, so the trace starts from its low
                            // point at -PrefTime. Each later row adds a vertical step only when
                            // its value differs from the last Y. A row's X is TotalTime / 10000.0
                            // - PrefTime, so a TotalTime of 25000 with PrefTime 0.5 places a step
                            // at 2.0.
                            for (int j = 1; j < CurrentResultList.Count; j++)
                            {
                                
                                    start1sttime = CurrentResultList[j].TotalTime / 10000.0 - SplashActivity.OwnerController.PrefTime;
                                    // BinaryOutputtValues[i] × 0.25 plus the lane gives the Y: a
                                    // value of 1 on lane 3 gives 3.25, and a value of 0 gives 3.
                                    double PPL_datasignal = CurrentResultList[j].BinaryOutputtValues[i] * 0.25 + countersignalDigital;

                                    // Two points at the same X form a vertical edge: the old level
                                    // first, then the new level.
                                    if (PPL_datasignal != dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY())
                                    {
                                        dataPointDigitalList[i].Add(new DataPoint(start1sttime, dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY()));
                                        dataPointDigitalList[i].Add(new DataPoint(start1sttime, PPL_datasignal));
                                        snapTimes.Add(start1sttime);
                                    }

                            }
                            // The trace holds its last level until TotalTimeResult, drops to the
                            // lane there, and then runs flat to TmaxAll so that it spans the
                            // window.
                            dataPointDigitalList[i].Add(new DataPoint(SplashActivity.OwnerController.TotalTimeResult, dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY()));
                            dataPointDigitalList[i].Add(new DataPoint(SplashActivity.OwnerController.TotalTimeResult, countersignalDigital));
                            dataPointDigitalList[i].Add(new DataPoint(TmaxAll, countersignalDigital));
                            snapTimes.Add(SplashActivity.OwnerController.TotalTimeResult);
                            snapTimes.Add(TmaxAll);
                        }
                    }
                    else
                    {
                        // An input trace starts at TminAll, not at -PrefTime. Its starting level
                        // comes from row 0's trip value when the window starts at 0, or when
                        // TminAll lies between the times of rows 0 and 1; otherwise it starts low.
                        if ((TminAll == 0) && CurrentResultList.Count > 0)
                        {
                            dataPointDigitalList[i].Add(new DataPoint(TminAll, CurrentResultList[0].TripValues[i - 4] * 0.25 + countersignalDigital));
                        }
                        else if ((CurrentResultList.Count > 1) && (TminAll >= CurrentResultList[0].TotalTime / 10000.0 - SplashActivity.OwnerController.PrefTime && TminAll <= CurrentResultList[1].TotalTime / 10000.0 - SplashActivity.OwnerController.PrefTime))
                        {
                            dataPointDigitalList[i].Add(new DataPoint(TminAll, CurrentResultList[0].TripValues[i - 4] * 0.25 + countersignalDigital));
                        }
                        else
                            dataPointDigitalList[i].Add(new DataPoint(TminAll, countersignalDigital));
                        snapTimes.Add(TminAll);

                        if (SplashActivity.OwnerController.IsTestRunning == false)
                            snapTimes.Add(TminAll);



                        if (CurrentResultList.Count > 0)
                        {
                            for (int j = 1; j < CurrentResultList.Count; j++)
                            {
                                
                                    start1sttime = CurrentResultList[j].TotalTime / 10000.0 - SplashActivity.OwnerController.PrefTime;
                                    // Trip values are read at index i - 4, the same offset used
                                    // for the input settings.
                                    double PPL_datasignal = CurrentResultList[j].TripValues[i - 4] * 0.25 + countersignalDigital;


                                    if (PPL_datasignal != dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY())
                                    {
                                        dataPointDigitalList[i].Add(new DataPoint(start1sttime, dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY()));
                                        dataPointDigitalList[i].Add(new DataPoint(start1sttime, PPL_datasignal));
                                        snapTimes.Add(start1sttime);
                                    }

                            }
                        }
                        // The input trace closes the same way as the output trace, so both kinds
                        // end on their lane at TmaxAll.
                        dataPointDigitalList[i].Add(new DataPoint(SplashActivity.OwnerController.TotalTimeResult, dataPointDigitalList[i][dataPointDigitalList[i].Count - 1].GetY()));
                        dataPointDigitalList[i].Add(new DataPoint(SplashActivity.OwnerController.TotalTimeResult, countersignalDigital));
                        dataPointDigitalList[i].Add(new DataPoint(TmaxAll, countersignalDigital));
                        snapTimes.Add(SplashActivity.OwnerController.TotalTimeResult);
                        snapTimes.Add(TmaxAll);
                    }
                }
            #region Binary Out
            // Toggle-copy step, run only while no test is running and no result is ready. Within a
            // frame, an output listed as a toggle target takes over the inverse of the trace of
            // the contact at that list position.
            if (SplashActivity.OwnerController.IsTestRunning == false && SplashActivity.OwnerController.IsResultReady == false)
                for (int i = Constants.BinaryOutputCount - 1; i >= 0; i--)
                {
                    if (SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[i].Target != BinaryOutputContactTargets.Not_Used)
                    {
                        for (int j = 0; j < SplashActivity.OwnerController.TestNear.FrameList.Count; j++)
                        {
                            for (int k = 0; k < TestInfo.FrameInfoList[j].BinOutToggle.Count(); k++)
                            {
                                // BinOutToggle[k] == i links source trace k to target output i for
                                // frame j. The source is read as dataPointDigitalList[k], so k has
                                // to index a trace that has points.
                                if (TestInfo.FrameInfoList[j].BinOutToggle[k] == i)
                                {
                                    // The first point of each trace lies on its lane, so these
                                    // values are the low levels of the source and the target.
                                    var sourceBaseline = dataPointDigitalList[k][0].GetY();
                                    var targetBaseline = dataPointDigitalList[i][0].GetY();

                                    // Computes the frame end as -PrefTime plus the TimeOut of
                                    // frames 0 to j. With PrefTime 0.5 and timeouts 1 and 2, frame
                                    // 1 runs from 0.5 to 2.5.
                                    double startTime = -SplashActivity.OwnerController.PrefTime;
                                    for (int m = 0; m <= j; m++)
                                    {
                                        startTime += TestInfo.FrameInfoList[m].TimeOut;
                                    }

                                    double startFrameTime = startTime - TestInfo.FrameInfoList[j].TimeOut;
                                    double endFrameTime = startTime;

                                    List<DataPoint> changedList = new List<DataPoint>();
                                    int index = 0;
                                    // Removes the target's points with X after the frame start and
                                    // up to its end. Because the walk runs from the end down,
                                    // index finishes at the lowest removed position, which is
                                    // where the copied points go. Point 0 is never removed, and if
                                    // nothing is removed, index stays 0.
                                    for (int j1 = dataPointDigitalList[i].Count - 1; j1 > 0; j1--)
                                    {
                                        if (Convert.ToDouble(dataPointDigitalList[i][j1].GetX()) > startFrameTime &&
                                            Convert.ToDouble(dataPointDigitalList[i][j1].GetX()) <= endFrameTime)
                                        {
                                            dataPointDigitalList[i].Remove(dataPointDigitalList[i][j1]);
                                            index = j1;
                                        }
                                    }

                                    // changedList starts as a copy of the target's remaining
                                    // points; the source points are then inserted at index.
                                    for (int j1 = 0; j1 < dataPointDigitalList[i].Count; j1++)
                                    {
                                        changedList.Add(dataPointDigitalList[i][j1]);
                                    }

                                    bool isFirstPoint = true;
                                    double earliestTime = 0;
                                    // Walks the source from last to first over the frame, both
                                    // ends included. A source low becomes a target high, a source
                                    // high becomes a target low, and any other Y maps to 0.
                                    // Inserting each point at the same index reverses the walk, so
                                    // the copied points end up in ascending X.
                                    for (int j1 = dataPointDigitalList[k].Count - 1; j1 >= 0; j1--)
                                    {
                                        if (Convert.ToDouble(dataPointDigitalList[k][j1].GetX()) >= startFrameTime &&
                                            Convert.ToDouble(dataPointDigitalList[k][j1].GetX()) <= endFrameTime)
                                        {
                                            double y = 0;
                                            if (dataPointDigitalList[k][j1].GetY() == sourceBaseline)
                                                y = targetBaseline + 0.25;
                                            if (dataPointDigitalList[k][j1].GetY() == sourceBaseline + 0.25)
                                                y = targetBaseline;
                                            // The latest source point in the frame is inserted
                                            // first, at the target's low level. After the reversal
                                            // it ends up last, so the copied section closes on the
                                            // low level at that time.
                                            if (isFirstPoint)
                                            {
                                                isFirstPoint = false;
                                                
                                                    changedList.Insert(index, new DataPoint(dataPointDigitalList[k][j1].GetX(), targetBaseline));

                                            }
                                            changedList.Insert(index, new DataPoint(dataPointDigitalList[k][j1].GetX(), y));
                                            earliestTime = Convert.ToDouble(dataPointDigitalList[k][j1].GetX());
                                        }
                                    }

                                    // earliestTime holds the earliest X found in the frame, so i's
                                    // trace is at its low level just before the copied part.
                                    changedList.Insert(index, new DataPoint(earliestTime, targetBaseline));

                                    // The target trace is replaced by the rebuilt list.
                                    dataPointDigitalList[i].Clear();

                                    for (int j1 = 0; j1 < changedList.Count; j1++)
                                    {
                                        dataPointDigitalList[i].Add(changedList[j1]);
                                    }
                                }
                            }
                        }
                    }
                }
            #endregion

            // Rebuilds graph2's lane labels and series from the finished traces.
            lineGraphBinaryInputOutputSeriesList.Clear();
            var xAxisBinary = new List<string>();
            // Label index 0 is blank for the baseline row. Active inputs follow from B8 down to B1
            // (none in current-state mode), then active outputs from BO4 down to BO1, then a
            // closing B. With inputs B1 and B3 and output BO2 active, the labels are blank, B3,
            // B1, BO2, B, and the Y axis runs from 0 to 4.
            xAxisBinary.Add(" ");
            int number = 8;
            for (int i = 7; i >= 0; i--)
            {
                // Labels count contacts by Active, while lanes count them by Target and
                // ShowResult. Label position n is drawn at Y = n.
                if (OwnerController.HardwareData.BinaryInputConfig.ContactDataList[i].Active == true && StateTypeIsCurrentState == false)
                    xAxisBinary.Add("B" + number.ToString());
                number--;
            }
            number = 4;
            for (int i = 3; i >= 0; i--)
            {
                if (OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[i].Active == true)
                    xAxisBinary.Add("BO" + number.ToString());
                number--;
            }
            xAxisBinary.Add("B");

            staticLabelsFormatter = new StaticLabelsFormatter(graph2);
            staticLabelsFormatter.SetVerticalLabels(xAxisBinary.ToArray());
            graph2.GridLabelRenderer.LabelFormatter = staticLabelsFormatter;
            graph2.Viewport.SetMinY(0);
            graph2.Viewport.SetMaxY(xAxisBinary.Count - 1);
            // A white baseline series on Y 0, running from X 0 to the first frame's trigger
            // timeout with its points drawn. It is always the first entry in the rebuilt list.
            LineGraphSeries series = new LineGraphSeries();
            series.Color = Android.Graphics.Color.White;
            series.DrawDataPoints = true;
            series.AppendData(new DataPoint(0, 0), false, 1500);
            series.AppendData(new DataPoint(OwnerController.TestNear.FrameList[0].TriggerSetting.TimeOut.Value, 0), false, 1500);
            lineGraphBinaryInputOutputSeriesList.Add(series);
            // Collects the largest X of each trace, so graph2's maximum X covers the longest
            // trace.
            List<double> listTimeFor_Check_In_line_series = new List<double>();
            for (int k = 0; k < dataPointDigitalList.Count; k++)
            {

                bool createSeries = false;
                LineGraphSeries lineGraphSeries = new LineGraphSeries();
                List<double> l = new List<double>();
                List<double> m = new List<double>();
                for (int j = 0; j < dataPointDigitalList[k].Count; j++)
                {
                    l.Add(dataPointDigitalList[k][j].GetY());
                    m.Add(dataPointDigitalList[k][j].GetX());

                }
                if (m.Count > 0)
                    listTimeFor_Check_In_line_series.Add(m.Max());
                for (int j = 0; j < m.Count; j++)
                {


                    // Only points above the trace's minimum Y, normally its lane, are drawn. Each
                    // new run of non-minimum Y starts a new series 20 thick, and the run is pushed
                    // to the list when a later point returns to the minimum. The points (0,2),
                    // (0.3,2), (0.3,2.25), (1,2.25), (1,2) give one bar at 2.25 from 0.3 to 1.
                    if (l.Min() != dataPointDigitalList[k][j].GetY())
                    {
                            if (j == 0 || (j > 0 && dataPointDigitalList[k][j - 1].GetY() != dataPointDigitalList[k][j].GetY()))
							{
                                lineGraphSeries = new LineGraphSeries();
                                // The color is chosen by contact index, so all bars of one contact
                                // share a color.
                                if (k == 0)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#C0392B");
                                }
                                else if (k == 1)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#9B59B6");
                                }
                                else if (k == 2)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#3498DB");
                                }
                                else if (k == 3)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#1ABC9C");
                                }
                                else if (k == 4)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#F1C40F");
                                }
                                else if (k == 5)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#E67E22");
                                }
                                else if (k == 6)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#99A3A4");
                                }
                                else if (k == 7)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#2C3E50");
                                }
                                else if (k == 8)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#641E16");
                                }
                                else if (k == 9)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#0B5345");
                                }
                                else if (k == 10)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#7E5109");
                                }
                                else if (k == 11)
                                {
                                    lineGraphSeries.Color = Android.Graphics.Color.ParseColor("#EC7063");
                                }
                                lineGraphSeries.Thickness = 20;
                            }
                            // Consecutive points at the same high Y are added to the current
                            // series, which makes the bar run between them.
                            lineGraphSeries.AppendData(dataPointDigitalList[k][j], false, 1500);
                            createSeries = true;

                    }
                    else if (createSeries)
                    {
                        // A run is added to the list only when a later point drops back to the
                        // minimum.
                        lineGraphBinaryInputOutputSeriesList.Add(lineGraphSeries);
                        createSeries = false;
                    }
                }
                // Set inside the loop using the running maximum, so after the last trace it equals
                // the largest X of all traces. graph2's minimum X is not changed here.
                if (listTimeFor_Check_In_line_series.Count > 0)
                    graph2.Viewport.SetMaxX(listTimeFor_Check_In_line_series.Max());
            }


            graph2.ClearFocus();
            // All old series are removed before the new list is added. RemoveAllSeries also
            // removes series that the list does not track.
            graph2.RemoveAllSeries();

            for (int i = 0; i < lineGraphBinaryInputOutputSeriesList.Count; i++)
            {
                graph2.AddSeries(lineGraphBinaryInputOutputSeriesList[i]);
            }
        }

        /// <summary>
        /// Recomputes the controller's time array, then rebuilds snapTimes as the running frame end
        /// times counted from -PrefTime. With PrefTime 0.5 and TimeArray [1, 2], the snaps are 0.5
        /// and 2.5. It stops early if TimeArray has fewer entries than there are frames.
        /// </summary>
        private void SetTimeArrayAccordingToResultListAndSnapOfTimeArray()
        {
            SplashActivity.OwnerController.CalculateTimeArrayAndStartTimeForCurrentState(false);
            snapTimes.Clear();

            double todayGeneralTime = -SplashActivity.OwnerController.PrefTime;
            for (int i = 0; i < SplashActivity.OwnerController.TestNear.FrameList.Count; i++)
            {
                if (SplashActivity.OwnerController.TestNear.TimeArray.Count <= i)
                    break;
                todayGeneralTime += SplashActivity.OwnerController.TestNear.TimeArray[i]; snapTimes.Add(todayGeneralTime);
            }
        }

        /// <summary>
        /// Redraws only the binary lanes. It refreshes the window through the controller, passing
        /// true as the first argument where fillAndDrawSignals passes false, then resets snapTimes
        /// and rebuilds graph2. Because it modifies graph2, it belongs on the main thread.
        /// </summary>
        public void DrawDigitalSignalBinary(bool afterTest)
        {
            double tminAll = TminAll, tmaxAll = TmaxAll, start = 0, end = 0;
            SplashActivity.OwnerController.CalculateTminAllTmaxAllAndStartTimeTotalEndTimeTotal(true, ref tminAll, ref tmaxAll, ref start, ref end);
            TminAll = tminAll;
            TmaxAll = tmaxAll;

            SetTimeArrayAccordingToResultListAndSnapOfTimeArray();
            CalculateBinaryInputAndOutputPPL();
        }

        /// <summary>
        /// Snapshots of each chart as currently drawn: GetBitmap returns graph, GetBitmap1 returns
        /// graph1 and GetBitmap2 returns graph2.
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

        #region Event       
        /// <summary>
        /// Called by any of the three viewports when its X bounds change. The bounds are stored
        /// even when they are not copied. When they are copied, each chart's series are detached
        /// and re-added.
        /// </summary>
        public void OnXAxisBoundsChanged(double p0, double p1, Com.Jjoe64.Graphview.Viewport.OnXAxisBoundsChangedListenerReason p2)
        {
            // Stored in the fields, not the properties; startDrawSignal(false) uses them as the
            // next live window.
            this.tminAll = p0;
            this.tmaxAll = p1;
            // quickTestActivityData is only set in NewInstance. Without it the bounds are still
            // copied to all three graphs.
            if (quickTestActivityData?.isStartEndTest != true)
            {
                // The same window goes to all three charts, including graph2, whose maximum X is
                // otherwise set by the binary lane rebuild.
                graph.Viewport.SetMinX(p0);
                graph.Viewport.SetMaxX(p1);

                graph1.Viewport.SetMinX(p0);
                graph1.Viewport.SetMaxX(p1);

                graph2.Viewport.SetMinX(p0);
                graph2.Viewport.SetMaxX(p1);


                // The series are removed and re-added without new data, so each chart lays out the
                // same points again against the window just set.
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
        #endregion

    } 
}
