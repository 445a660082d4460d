/*
 * Draws three linked graphs for a circuit-breaker test: a voltage curve, a current curve and a set
 * of step traces for binary outputs and inputs. fillAndDrawSignals samples both analog signals on
 * a pool thread through the shared SplashActivity.OwnerController and then posts the series
 * rebuild to the UI thread. That UI step ends by calling CalculateBinaryInputAndOutputPPL, which
 * builds one stepped trace per shown channel, either from planned frame timing or from recorded
 * results. TminAll, TmaxAll, snapTimes and the point lists are shared by these steps. OnCreateView
 * must run first, because it finds the graphs and creates snapTimes and CurrentResultList.
 * Afterwards, any pan or zoom on one graph is copied to the other two through
 * OnXAxisBoundsChanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using LorroVan.Master;
using LorroVan.Room;
using QuareLia;
using QuareLia.DataManager;
using Com.Jjoe64.Graphview;
using Com.Jjoe64.Graphview.Helper;
using Com.Jjoe64.Graphview.Series;
using static Com.Jjoe64.Graphview.Viewport;
using PelsaTro.SRC.Activities.InstrumentTest.CBTest;
using PelsaTro.SRC.Activities.Splash;
using Xamarin.Forms;
using CheckBox = Android.Widget.CheckBox;
using Color = Android.Graphics.Color;
using View = Android.Views.View;

namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    public class SignalViewFragment : Android.Support.V4.App.Fragment, IOnXAxisBoundsChangedListener
    {
        #region Defination
        #region Double
        /// <summary>
        /// Start of the time window shared by all three graphs. fillAndDrawSignals and
        /// DrawDigitalSignalBinary refresh it through the controller before use. Sampling covers
        /// [TminAll, TmaxAll), and the binary traces end flat at TmaxAll.
        /// </summary>
        public double TminAll { get; set; }
        /// <summary>
        /// End of that window; each recorded binary trace ends with a point at this x on its
        /// baseline row.
        /// </summary>
        public double TmaxAll { get; set; }
        #endregion
        #region Int
        public string reportFileName;
        /// <summary>
        /// Baseline row of the binary channel being built. CalculateBinaryInputAndOutputPPL resets
        /// it to 0 and adds 1 for each channel it shows, so each shown channel gets a distinct
        /// integer row and its high level sits 0.25 above that row.
        /// </summary>
        int countersignalDigital;
        #endregion
        #region Other
        /// <summary>
        /// Edge and boundary times gathered while the binary traces are built.
        /// CalculateBinaryInputAndOutputPPL only appends to it; it is emptied only in
        /// SetTimeArrayAccordingToResultListAndSnapOfTimeArray. The list is null until OnCreateView
        /// runs.
        /// </summary>
        private List<double> snapTimes { get; set; }
        /// <summary>
        /// Read through the static controller on each access, so it always reflects the
        /// controller's current FinalTestInfo rather than a copy taken when the fragment was made.
        /// </summary>
        public TestInfo TestInfo => SplashActivity.OwnerController.FinalTestInfo;
        /// <summary>
        /// Result rows of the single repetition being drawn. CalculateBinaryInputAndOutputPPL
        /// refills it on each call. When it is empty, output traces fall back to planned frame
        /// timing.
        /// </summary>
        List<TestResultData> CurrentResultList { get; set; }
        /// <summary>
        /// When true, input channels are hidden and output traces are built from planned frame
        /// timing even if results exist.
        /// </summary>
        bool StateTypeIsCurrentState => SplashActivity.OwnerController.StateTypeIsCurrentState;
        /// <summary>
        /// All result rows of the controller's TestNear. The rows of the repetition to draw are
        /// filtered out of this list.
        /// </summary>
        public List<TestResultData> ListResultList => SplashActivity.OwnerController.TestNear.ResultDataList;
        #endregion
        #region Series
        /// <summary>
        /// Binary series currently meant for graph2. Entry 0 is the white reference line, and the
        /// later entries are one series per high run of a channel. CalculateBinaryInputAndOutputPPL
        /// rebuilds the list, and ClearAll and OnXAxisBoundsChanged walk it.
        /// </summary>
        List<LineGraphSeries> lineGraphBinaryInputOutputSeriesList = new List<LineGraphSeries>();
        #endregion
        #region Signal
        /// <summary>
        /// Holds the last voltage sample. It is either replaced by the controller's result for a
        /// sample or zeroed in place, so a zeroing step writes into whatever object the previous
        /// sample left here.
        /// </summary>
        SignalResult signalResultVoltage = new SignalResult();
        /// <summary>
        /// Same as the voltage sample, for the current curve.
        /// </summary>
        SignalResult signalResultCurrent = new SignalResult();
        #endregion
        #region LineGraphSeries
        /// <summary>
        /// Series attached to graph and graph1. The UI step of fillAndDrawSignals replaces both
        /// objects on each draw. ClearAll empties them instead of replacing them.
        /// </summary>
        LineGraphSeries lineGraphVoltageSeries = new LineGraphSeries();
        LineGraphSeries lineGraphCurrentSeries = new LineGraphSeries();
        #endregion
        #region Lists of DataPoint
        /// <summary>
        /// Points for the voltage and current curves, cleared at the start of each draw. They are
        /// always appended together in one block, so they stay the same length; the UI step relies
        /// on that when it reads both by one index.
        /// </summary>
        List<DataPoint> dataPointVoltageList = new List<DataPoint>();
        List<DataPoint> dataPointCurrentList = new List<DataPoint>();
        #endregion
        #region List of Double
        /// <summary>
        /// Sample values rounded to 2 places. The maximum of the voltage list becomes graph's y
        /// maximum.
        /// </summary>
        List<double> voltageSignalList = new List<double>();
        List<double> currentSignalList = new List<double>();
        /// <summary>
        /// Plotted x of every kept sample. Before a sample is added, its x is looked up here, so a
        /// repeated x adds no point to any list.
        /// </summary>
        List<double> timeSignalList = new List<double>();
        #endregion
        #region StaticLabelsFormatter
        /// <summary>
        /// Label formatter for graph2's rows. It is rebuilt on each binary draw, so the labels
        /// match the row count chosen for the test type.
        /// </summary>
        StaticLabelsFormatter staticLabelsFormatter;
        #endregion
        #region DataPoint
        /// <summary>
        /// Empty array passed to ResetData, so a series can be emptied while the same object stays
        /// in place.
        /// </summary>
        DataPoint[] resetData1 = new DataPoint[] { };
        #endregion
        #region GraphView
        /// <summary>
        /// graph shows voltage, graph1 current and graph2 the binary traces; OnCreateView finds all
        /// three from the layout.
        /// </summary>
        public GraphView graph, graph1, graph2;
        #endregion
        #region Bitmap
        public static Bitmap image4;
        #endregion
        #region CheckBox 
        /// <summary>
        /// Each checkbox shows or hides one card by its text; see ChGraph_CheckedChange.
        /// </summary>
        public CheckBox chGraph, chGraph1, chGraph2;
        #endregion
        #region CardView
        /// <summary>
        /// Cards wrapping the three graphs. ChGraph_CheckedChange toggles them between Visible and
        /// Gone.
        /// </summary>
        CardView cvGraph, cvGraph1, cvGraph2;
        #endregion
        #region List of Lists of DataPoint
        /// <summary>
        /// One point list per channel index, indexed directly by channel number. The integers are
        /// only initial capacities, so all twelve lists start empty. BinaryOutputCount plus
        /// BinaryInputCount must not exceed twelve, or the channel loop indexes past the end.
        /// </summary>
        List<List<DataPoint>> dataPointDigitalList = new List<List<DataPoint>>()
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
        #endregion
        #region List of Bool
        /// <summary>
        /// Activity-level data set by NewInstance. Its isStartEndTest flag mutes
        /// OnXAxisBoundsChanged while LoadData runs, and contactResistanceFragmentRbBin chooses the
        /// voltage source in contact-resistance tests.
        /// </summary>
        public CBTestActivityData cBTestActivityData;
        public bool afterTestFlag = false;
        #endregion
        #region Layout
        /// <summary>
        /// Container layout found in OnCreateView and exposed to callers; no shown method here
        /// changes it.
        /// </summary>
        public LinearLayout lnGraph;
        #region View
        public View view;
        #endregion
        #endregion
        #region Bool
        /// <summary>
        /// True while no draw is pending. fillAndDrawSignals clears it on entry and sets it again
        /// once the UI step finishes or an exception is caught.
        /// </summary>
        bool stayToWriteOnGraph = true;
        #endregion
        #endregion
        #region NewInstance
        /// <summary>
        /// The activity data goes into a field, not into the empty Bundle, so only instances made
        /// through this method have it set. OnXAxisBoundsChanged and LoadData read it without a
        /// null check.
        /// </summary>
        public static SignalViewFragment NewInstance(CBTestActivityData cBTestActivityData)
        {
            return new SignalViewFragment { cBTestActivityData = cBTestActivityData, Arguments = new Bundle() };
        }
        #endregion
        #region OnCreate
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        #endregion
        #region OnCreateView
        /// <summary>
        /// Finds the views, wires the checkboxes and sets up the axes. It then registers this
        /// fragment as the x-bounds listener of all three graphs, so from now on a pan or zoom on
        /// any graph reaches OnXAxisBoundsChanged.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            view = inflater.Inflate(Resource.Layout.SignalViewFragmentLayout, container, false);
            graph = view.FindViewById<GraphView>(Resource.Id.ussr_CBtest_graphView);
            graph1 = view.FindViewById<GraphView>(Resource.Id.ussr_CBtest_graphView1);
            graph2 = view.FindViewById<GraphView>(Resource.Id.ussr_CBtest_graphView2);
            chGraph = view.FindViewById<CheckBox>(Resource.Id.ussr_CBtest_checkBoxGraph);
            chGraph1 = view.FindViewById<CheckBox>(Resource.Id.ussr_CBtest_checkBoxGraph1);
            chGraph2 = view.FindViewById<CheckBox>(Resource.Id.ussr_CBtest_checkBoxGraph2);
            cvGraph = view.FindViewById<CardView>(Resource.Id.ussr_CBtest_cardViewGraph);
            cvGraph1 = view.FindViewById<CardView>(Resource.Id.ussr_CBtest_cardViewGraph1);
            cvGraph2 = view.FindViewById<CardView>(Resource.Id.ussr_CBtest_cardViewGraph2);
            lnGraph = view.FindViewById<LinearLayout>(Resource.Id.ussr_CBtest__Lngraph);
            chGraph.CheckedChange += ChGraph_CheckedChange;
            chGraph1.CheckedChange += ChGraph_CheckedChange;
            chGraph2.CheckedChange += ChGraph_CheckedChange;
            // Created here, not at the field, so they are null until the view exists;
            // CalculateBinaryInputAndOutputPPL uses both.
            CurrentResultList = new List<TestResultData>();
            snapTimes = new List<double>();
            // Manual x bounds on all three graphs let the SetMinX and SetMaxX calls in this class
            // decide the visible range. graph keeps automatic y bounds here, while graph1 and
            // graph2 get manual y bounds.
            graph.Viewport.XAxisBoundsManual = true;
            graph1.Viewport.XAxisBoundsManual = true;
            graph1.Viewport.YAxisBoundsManual = true;
            graph2.Viewport.XAxisBoundsManual = true;
            graph2.Viewport.YAxisBoundsManual = true;
            // Vertical zoom and scroll are enabled on the voltage and current graphs only.
            graph.Viewport.SetScalableY(true);
            graph.Viewport.SetScrollableY(true);
            graph1.Viewport.SetScalableY(true);
            graph1.Viewport.SetScrollableY(true);
            // graph2 instead sets Scalable, GraphView's switch for zooming and scrolling along x;
            // its rows stay fixed so they keep lining up with their labels.
            graph2.Viewport.Scalable = true;
            graph.GridLabelRenderer.VerticalAxisTitle = "Voltage Group A(V)";
            graph.GridLabelRenderer.HorizontalAxisTitle = "t/s";
            graph1.GridLabelRenderer.VerticalAxisTitle = "Current";
            graph1.GridLabelRenderer.HorizontalAxisTitle = "t/s";
            graph2.GridLabelRenderer.HorizontalAxisTitle = "t/s";
            // Initial labels, ten of them, one per row from 0 to 9.
            // CalculateBinaryInputAndOutputPPL replaces them with a set sized for the current test
            // type.
            staticLabelsFormatter = new StaticLabelsFormatter(graph2);
            staticLabelsFormatter.SetVerticalLabels(new string[] { " ", "AUX O", "AUX C", "L3", "L2", "L1", "V02+", "VC2+", "VO1+", "VC1+" });
            graph2.GridLabelRenderer.LabelFormatter = staticLabelsFormatter;
            graph2.GridLabelRenderer.SetGridStyle(GridLabelRenderer.GridStyle.Horizontal);
            // With this fragment as the listener for all three viewports, whichever graph the user
            // moves drives the shared x range.
            graph.Viewport.OnXAxisBoundsChangedListener = this;
            graph1.Viewport.OnXAxisBoundsChangedListener = this;
            graph2.Viewport.OnXAxisBoundsChangedListener = this;
            return view;
        }
        /// <summary>
        /// graph1 is given graph's current x range before the touch is passed on, so the two axes
        /// match before graph moves.
        /// </summary>
        public void touch(object sender, View.TouchEventArgs touch)
        {
            graph1.Viewport.SetMinX(graph.Viewport.GetMinX(true));
            graph1.Viewport.SetMaxX(graph.Viewport.GetMaxX(true));
            graph.Viewport.OnTouchEvent(touch.Event);
        }
        /// <summary>
        /// Mirror of touch: graph is given graph1's current x range, and then the touch is passed
        /// to graph1's viewport.
        /// </summary>
        public void touch1(object sender, View.TouchEventArgs touch)
        {
            graph.Viewport.SetMinX(graph1.Viewport.GetMinX(true));
            graph.Viewport.SetMaxX(graph1.Viewport.GetMaxX(true));
            graph1.Viewport.OnTouchEvent(touch.Event);
        }
        /// <summary>
        /// The handler is detached while the bounds are copied, so that setting the bounds does not
        /// call this handler again in a loop.
        /// </summary>
        public void graphXAxisBoundsChanged(object sender, XAxisBoundsChangedEventArgs p2)
        {
            graph.Viewport.XAxisBoundsChanged -= graphXAxisBoundsChanged;
            graph1.Viewport.XAxisBoundsChanged -= graphXAxisBoundsChanged;
            graph2.Viewport.XAxisBoundsChanged -= graphXAxisBoundsChanged;
            // P0 and P1 are the new minimum and maximum x. They are applied to all three graphs,
            // the sender included.
            graph.Viewport.SetMinX(p2.P0);
            graph.Viewport.SetMaxX(p2.P1);
            graph1.Viewport.SetMinX(p2.P0);
            graph1.Viewport.SetMaxX(p2.P1);
            graph2.Viewport.SetMinX(p2.P0);
            graph2.Viewport.SetMaxX(p2.P1);
            graph.Viewport.XAxisBoundsChanged += graphXAxisBoundsChanged;
            graph1.Viewport.XAxisBoundsChanged += graphXAxisBoundsChanged;
            graph2.Viewport.XAxisBoundsChanged += graphXAxisBoundsChanged;
        }

        /// <summary>
        /// The checkbox text must be exactly "Voltage", "Current" or "Binary"; any other text
        /// changes no card.
        /// </summary>
        private void ChGraph_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox c = sender as CheckBox;
            // Checking also makes the checkbox itself visible; unchecking hides only the card,
            // never the checkbox.
            if (c.Checked) c.Visibility = ViewStates.Visible;
            // The switch compares the checkbox's displayed text, so renaming a checkbox in the
            // layout changes which card it controls.
            switch (c.Text)
            {
                case "Voltage":
                    cvGraph.Visibility = c.Checked == false ? ViewStates.Gone : ViewStates.Visible;
                    break;
                case "Current":
                    cvGraph1.Visibility = c.Checked == false ? ViewStates.Gone : ViewStates.Visible;
                    break;
                case "Binary":
                    cvGraph2.Visibility = c.Checked == false ? ViewStates.Gone : ViewStates.Visible;
                    break;
            }
        }
        #endregion
        #region LoadData
        /// <summary>
        /// isStartEndTest is set so that OnXAxisBoundsChanged ignores axis changes while loading.
        /// It is cleared as soon as startDrawSignal returns, which can be before the background
        /// draw has finished.
        /// </summary>
        public void LoadData()
        {
            cBTestActivityData.isStartEndTest = true;
            // The argument is ignored by startDrawSignal; only the background sampling is started
            // here.
            startDrawSignal(false);
            cBTestActivityData.isStartEndTest = false;
        }
        #endregion
        #region ClearAll
        /// <summary>
        /// Both graphs are emptied and the series are reset, while the series objects are kept for
        /// reuse.
        /// </summary>
        public void ClearAll()
        {
            graph.ClearFocus();
            graph1.ClearFocus();
            graph2.ClearFocus();
            // Each series is removed by reference and then all series are removed, so nothing
            // stays attached whichever object the graph holds.
            graph.RemoveSeries(lineGraphVoltageSeries);
            graph1.RemoveSeries(lineGraphCurrentSeries);
            graph.RemoveAllSeries();
            graph1.RemoveAllSeries();
            this.lineGraphVoltageSeries.ResetData(resetData1);
            this.lineGraphCurrentSeries.ResetData(resetData1);
            // Each binary series is detached and emptied. The list keeps its entries until the
            // next CalculateBinaryInputAndOutputPPL clears it.
            for (int i = 0; i < lineGraphBinaryInputOutputSeriesList.Count; i++)
            {
                graph2.RemoveSeries(lineGraphBinaryInputOutputSeriesList[i]);
                this.lineGraphBinaryInputOutputSeriesList[i].ResetData(resetData1);
            }
            graph2.RemoveAllSeries();
        }
        #endregion
        #region StartDrawSignal
        /// <summary>
        /// Fire-and-forget async void: callers do not wait for the drawing, and isTestFinish is not
        /// used.
        /// </summary>
        public async void startDrawSignal(bool isTestFinish)
        {
            // The sampling runs on a pool thread. Only the posted UI step in fillAndDrawSignals
            // touches graph views, apart from the SetMaxY call made on this thread.
            await System.Threading.Tasks.Task.Run(() =>
            {
                fillAndDrawSignals();
            });
        }
        #endregion
        #region FillAndDrawSignals()
        /// <summary>
        /// Samples NumberOfPointInGraph points of voltage and current over the shared window. The
        /// test type and the activity data choose the signal sources. It then sets graph's y
        /// maximum and posts a UI step that rebuilds both analog series and then the binary traces.
        /// Every exception raised outside the per-sample try ends the pass and reopens the guard.
        /// </summary>
        private void fillAndDrawSignals()
        {
            try
            {
                // Acts as a re-entry guard: a call made while a previous draw is still pending
                // returns without doing anything. The flag is not synchronized, so two threads
                // that read it at the same moment can both enter.
                if (stayToWriteOnGraph)
                {
                    // The guard is cleared before any work, so a second call made before the UI
                    // step finishes skips the whole body.
                    stayToWriteOnGraph = false;
                    // The point lists are shared with the posted UI step. Because the guard stays
                    // closed until that step ends, they are not cleared again while the step reads
                    // them.
                    dataPointVoltageList.Clear();
                    dataPointCurrentList.Clear();
                    voltageSignalList.Clear();
                    currentSignalList.Clear();
                    timeSignalList.Clear();
                    // Locals shadow the properties so they can be passed by ref; the results are
                    // copied back right after.
                    double TminAll = this.TminAll, TmaxAll = this.TmaxAll;
                    // These two totals are filled by the call but not read in this method.
                    double startTimeTotal = 0, endTimeTotal = 0;
                    // The controller computes the window from its own state; the first argument is
                    // passed as true, as DrawDigitalSignalBinary also does.
                    SplashActivity.OwnerController.CalculateTminAllTmaxAllAndStartTimeTotalEndTimeTotal(
                        true, ref TminAll, ref TmaxAll, ref startTimeTotal, ref endTimeTotal);
                    this.TminAll = TminAll;
                    this.TmaxAll = TmaxAll;
                    // Refreshes the controller's time array and StartTimeForCurrentState before
                    // the loop, which adds that start time to each sample time.
                    SplashActivity.OwnerController.CalculateTimeArrayAndStartTimeForCurrentState(false);
                    // Runs once per graph point. With zero points the loop does not run, and the
                    // later Max() call throws on the empty list.
                    for (int idx = 0; idx < SplashActivity.OwnerController.NumberOfPointInGraph; idx++)
                    {
                        // Samples are evenly spaced over [TminAll, TmaxAll) and then shifted by
                        // PrefTime. For example, with TminAll 0, TmaxAll 1, 100 points and
                        // PrefTime 0.1, sample 10 lands at 0.2. The last sample never reaches
                        // TmaxAll.
                        double tRealTime = TminAll + (TmaxAll - TminAll) / SplashActivity.OwnerController.NumberOfPointInGraph * idx + SplashActivity.OwnerController.PrefTime;
                        // The empty catch lets a failing sample skip only its own point; the rest
                        // of the curve is still built.
                        try
                        {
                            // In contact-resistance tests, voltage comes from a digital source and
                            // current from analog channel 6. All other test types take voltage
                            // from analog 0 and current from analog 12.
                            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.ContactResistance)
                            {
                                // This string from the activity data chooses digital index 9 when
                                // it equals "10", and digital index 0 otherwise.
                                if (cBTestActivityData.contactResistanceFragmentRbBin == "10")
                                {
                                    // A sample is computed only if the hardware shows actual
                                    // values, the test is running, has a result or has an error,
                                    // and at least one analog actual value exists. Otherwise the
                                    // sample is zero.
                                    if (SplashActivity.OwnerController.HardwareData.ShowActualValue &&
                                        (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning) &&
                                        (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0))
                                    {
                                        // Samples are computed when none of the three run states
                                        // is set, or when the sample falls within the result time
                                        // (TotalTimeResult + PrefTime). Later samples are plotted
                                        // as zero.
                                        if ((!SplashActivity.OwnerController.IsResultReady && !SplashActivity.OwnerController.HaveError && !SplashActivity.OwnerController.IsTestRunning) ||
                                            (tRealTime <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime))
                                        {
                                            // The last argument is passed as the sample step,
                                            // span/(N-1), while samples are spaced span/N apart.
                                            // For example, a span of 1 s with 100 points gives a
                                            // step of about 0.0101 s and a spacing of 0.01 s.
                                            signalResultVoltage = SplashActivity.OwnerController.CalculatePointByTimeAnySignal
                                        (SignalViewCalculateType.Digital, -1, 9, BothRMSINS.all, SplashActivity.OwnerController.IsRMS,
                                            tRealTime + SplashActivity.OwnerController.StartTimeForCurrentState, 
                                                ((TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1)));
                                        }
                                        else
                                        {
                                            // Both Value and RMS are zeroed, so the curve reads 0
                                            // whichever of them IsRMS selects.
                                            signalResultVoltage.Value = signalResultVoltage.RMS = 0;
                                        }
                                    }
                                    else
                                    {
                                        // The gate failed, so this sample is plotted as zero.
                                        signalResultVoltage.Value = signalResultVoltage.RMS = 0;
                                    }
                                }
                                else
                                {
                                    // Same gate as the "10" case; only the digital source index
                                    // differs.
                                    if (SplashActivity.OwnerController.HardwareData.ShowActualValue &&
                                        (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning) &&
                                        (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0))
                                    {
                                        if ((!SplashActivity.OwnerController.IsResultReady && !SplashActivity.OwnerController.HaveError && !SplashActivity.OwnerController.IsTestRunning) ||
                                            (tRealTime <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime))
                                        {
                                            signalResultVoltage = SplashActivity.OwnerController.CalculatePointByTimeAnySignal
                                        (SignalViewCalculateType.Digital, -1, 0, BothRMSINS.all, SplashActivity.OwnerController.IsRMS,
                                            tRealTime + SplashActivity.OwnerController.StartTimeForCurrentState, 
                                                ((TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1)));
                                        }
                                        else
                                        {
                                            signalResultVoltage.Value = signalResultVoltage.RMS = 0;
                                        }
                                    }
                                    else
                                    {
                                        signalResultVoltage.Value = signalResultVoltage.RMS = 0;
                                    }
                                }

                                // Current uses the same gate and time limit as voltage, so both
                                // curves drop to zero at the same sample.
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue &&
                                        (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning) &&
                                        (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0))
                                {
                                    if ((!SplashActivity.OwnerController.IsResultReady && !SplashActivity.OwnerController.HaveError && !SplashActivity.OwnerController.IsTestRunning) ||
                                            (tRealTime <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime))
                                    {
                                        // The current source is analog channel 6 with
                                        // BothRMSINS.none, unlike the voltage, which uses
                                        // BothRMSINS.all.
                                        signalResultCurrent = SplashActivity.OwnerController.CalculatePointByTimeAnySignal
                                    (SignalViewCalculateType.Analog, 6, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS,
                                        tRealTime + SplashActivity.OwnerController.StartTimeForCurrentState, 
                                            ((TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1)));
                                    }
                                    else
                                    {
                                        signalResultCurrent.Value = signalResultCurrent.RMS = 0;
                                    }
                                }
                                else
                                {
                                    signalResultCurrent.Value = signalResultCurrent.RMS = 0;
                                }

                                // Plotted times have PrefTime removed again, so the x axis starts
                                // at TminAll. A time that is already in the list is skipped, which
                                // keeps the voltage list and the current list the same length.
                                if (!timeSignalList.Contains(tRealTime - (SplashActivity.OwnerController.PrefTime)))
                                {
                                    timeSignalList.Add(tRealTime - (SplashActivity.OwnerController.PrefTime));
                                    // In this branch the voltage point is plotted unrounded while
                                    // the list copy is rounded to 2 places. In the other branch
                                    // both are rounded.
                                    dataPointVoltageList.Add(new DataPoint(tRealTime - (SplashActivity.OwnerController.PrefTime), SplashActivity.OwnerController.IsRMS ? signalResultVoltage.RMS : signalResultVoltage.Value));
                                    // The rounded copy feeds the y maximum set after the loop, so
                                    // graph's top can be slightly below an unrounded plotted peak.
                                    voltageSignalList.Add(Math.Round(SplashActivity.OwnerController.IsRMS ? signalResultVoltage.RMS : signalResultVoltage.Value, 2));
                                    dataPointCurrentList.Add(new DataPoint(tRealTime - (SplashActivity.OwnerController.PrefTime), SplashActivity.OwnerController.IsRMS ? signalResultCurrent.RMS : signalResultCurrent.Value));
                                    currentSignalList.Add(Math.Round(SplashActivity.OwnerController.IsRMS ? signalResultCurrent.RMS : signalResultCurrent.Value, 2));
                                }
                            }
                            else
                            {
                                // For every test type other than contact resistance, voltage comes
                                // from analog 0 with BothRMSINS.none, under the same gate as
                                // above.
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue &&
                                        (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning) &&
                                        (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0))
                                {
                                    if ((!SplashActivity.OwnerController.IsResultReady && !SplashActivity.OwnerController.HaveError && !SplashActivity.OwnerController.IsTestRunning) ||
                                        (tRealTime <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime))
                                    {
                                        // Same argument pattern as the contact-resistance calls,
                                        // with analog index 0.
                                        signalResultVoltage = SplashActivity.OwnerController.CalculatePointByTimeAnySignal
                                    (SignalViewCalculateType.Analog, 0, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS,
                                        tRealTime + SplashActivity.OwnerController.StartTimeForCurrentState,
                                            ((TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1)));
                                    }
                                    else
                                    {
                                        signalResultVoltage.Value = signalResultVoltage.RMS = 0;
                                    }
                                }
                                else
                                {
                                    signalResultVoltage.Value = signalResultVoltage.RMS = 0;
                                }
                                if (SplashActivity.OwnerController.HardwareData.ShowActualValue &&
                                        (SplashActivity.OwnerController.IsResultReady || SplashActivity.OwnerController.HaveError || SplashActivity.OwnerController.IsTestRunning) &&
                                        (SplashActivity.OwnerController.TestNear.AnalogActualCount() > 0))
                                {
                                    if ((!SplashActivity.OwnerController.IsResultReady && !SplashActivity.OwnerController.HaveError && !SplashActivity.OwnerController.IsTestRunning) ||
                                        (tRealTime <= SplashActivity.OwnerController.TotalTimeResult + SplashActivity.OwnerController.PrefTime))
                                    {
                                        // The current source for these test types is analog 12.
                                        signalResultCurrent = SplashActivity.OwnerController.CalculatePointByTimeAnySignal
                                    (SignalViewCalculateType.Analog, 12, -1, BothRMSINS.none, SplashActivity.OwnerController.IsRMS,
                                        tRealTime + SplashActivity.OwnerController.StartTimeForCurrentState, 
                                            ((TmaxAll - TminAll) / (SplashActivity.OwnerController.NumberOfPointInGraph - 1)));
                                    }
                                    else
                                    {
                                        signalResultCurrent.Value = signalResultCurrent.RMS = 0;
                                    }
                                }
                                else
                                {
                                    signalResultCurrent.Value = signalResultCurrent.RMS = 0;
                                }
                                // Same duplicate check on the plotted x as in the
                                // contact-resistance branch, so the two lists again grow together.
                                if (!timeSignalList.Contains(tRealTime - (SplashActivity.OwnerController.PrefTime)))
                                {
                                    timeSignalList.Add(tRealTime - (SplashActivity.OwnerController.PrefTime));
                                    // Here the plotted voltage point is rounded to 2 places, the
                                    // same as its list copy.
                                    dataPointVoltageList.Add(new DataPoint(tRealTime - (SplashActivity.OwnerController.PrefTime),
                                        Math.Round(SplashActivity.OwnerController.IsRMS ? signalResultVoltage.RMS : signalResultVoltage.Value, 2)));
                                    voltageSignalList.Add(Math.Round(SplashActivity.OwnerController.IsRMS ? signalResultVoltage.RMS : signalResultVoltage.Value, 2));
                                    // In both branches the current point is plotted unrounded,
                                    // while its list copy is rounded.
                                    dataPointCurrentList.Add(new DataPoint(tRealTime - (SplashActivity.OwnerController.PrefTime), SplashActivity.OwnerController.IsRMS ? signalResultCurrent.RMS : signalResultCurrent.Value));
                                    currentSignalList.Add(Math.Round(SplashActivity.OwnerController.IsRMS ? signalResultCurrent.RMS : signalResultCurrent.Value, 2));
                                }
                            }
                        }
                        catch
                        {
                            
                        }
                    }
                    // Max() throws InvalidOperationException when no sample was added; the outer
                    // catch then resets stayToWriteOnGraph so the next call can redraw, but
                    // nothing is drawn for this pass.
                    graph.Viewport.SetMaxY(voltageSignalList.Max());

                    // Series are rebuilt on the UI thread because GraphView views may only be
                    // changed there; the sampling above runs on a pool thread from
                    // startDrawSignal.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // The old series are detached before new objects replace them. ClearAll
                        // and OnXAxisBoundsChanged then work on the objects created here.
                        graph.RemoveSeries(lineGraphVoltageSeries);
                        graph1.RemoveSeries(lineGraphCurrentSeries);
                        lineGraphVoltageSeries = new LineGraphSeries();
                        lineGraphCurrentSeries = new LineGraphSeries();
                        // Voltage is drawn lime at thickness 5, and current lime at the default
                        // thickness.
                        this.lineGraphVoltageSeries.Color = Color.Lime;
                        this.lineGraphVoltageSeries.Thickness = 5;
                        this.lineGraphCurrentSeries.Color = Color.Lime;
                        // Both lists are read by one index up to the voltage count, which relies
                        // on the equal lengths kept by the shared append block.
                        for (int i = 0; i < dataPointVoltageList.Count; i++)
                        {
                            // GraphView's AppendData with scrollToEnd false and at most 1500
                            // points kept. If more points are appended, the earliest ones are
                            // dropped from the series.
                            this.lineGraphVoltageSeries.AppendData(dataPointVoltageList[i], false, 1500);
                            this.lineGraphCurrentSeries.AppendData(dataPointCurrentList[i], false, 1500);
                        }
                        // Attaching here, on the UI thread, makes the new curves visible.
                        graph.AddSeries(lineGraphVoltageSeries);
                        graph1.AddSeries(lineGraphCurrentSeries);

                        try
                        {
                            // The binary traces are rebuilt after the analog series. If this call
                            // throws, the finally block still reopens the guard.
                            CalculateBinaryInputAndOutputPPL();
                        }
                        finally
                        {
                            // The guard is released only after the series are attached, so a second
                            // call that arrives while this one is still drawing is dropped rather than
                            // run alongside it.
                            stayToWriteOnGraph = true;
                        }
                    });
                }
            }
            catch
            {
                // Any failure before the UI step is posted, including Max() on an empty list,
                // reopens the guard so the next call can draw.
                stayToWriteOnGraph = true;
            }
        }
        #endregion
        #region CalculateBinaryInputAndOutputPPL()
        /// <summary>
        /// Builds one step trace per channel. Indices below Constants.BinaryOutputCount are
        /// outputs; the indices above them are inputs, offset by BinaryOutputCount. Each shown
        /// channel gets its own baseline row, numbered from 1 upward, and its high state is drawn
        /// 0.25 above that row.
        /// </summary>
        public void CalculateBinaryInputAndOutputPPL()
        {
            // Every channel trace is emptied, but snapTimes is not, so its times build up across
            // calls.
            for (var digitalDataIdx = 0; digitalDataIdx < dataPointDigitalList.Count; digitalDataIdx++)
            {
                dataPointDigitalList[digitalDataIdx].Clear();
            }
            // Without a chosen repetition (CurrentRepNumber -1), the last repetition is used. A
            // RepetitionNumber of 10000 or more on the last entry falls back to the one before it,
            // when the list has more than one entry.
            if (ListResultList.Count > 0)
            {
                if ((SplashActivity.OwnerController == null) ||
                     SplashActivity.OwnerController.CurrentRepNumber == -1)
                {
                    // For example, if the last row has RepetitionNumber 10000 and the one before
                    // it has 3, repetition 3 is drawn. If the list has only that one row, 10000 is
                    // kept.
                    var maxRepNumber = ListResultList.Last().RepetitionNumber;
                    if (maxRepNumber >= 10000 && ListResultList.Count > 1)
                    {
                        maxRepNumber = ListResultList[ListResultList.Count - 2].RepetitionNumber;
                    }
                    // Every row with the chosen number is kept, in list order; that order sets the
                    // x order of the recorded edges.
                    CurrentResultList = ListResultList.FindAll(r => r.RepetitionNumber == maxRepNumber);
                }
                else
                {
                    // Uses the repetition chosen on the controller. If no row matches, the list
                    // ends up empty and output traces use planned timing.
                    CurrentResultList = ListResultList.FindAll(r =>
                        r.RepetitionNumber == SplashActivity.OwnerController.CurrentRepNumber);
                }
            }
            else
            {
                // No results at all, so the empty list sends output traces down the planned-timing
                // path.
                CurrentResultList.Clear();
            }

            // Starting at -PrefTime aligns the binary traces with the analog curves, whose plotted
            // x also has PrefTime removed.
            double time = -SplashActivity.OwnerController.PrefTime;
            countersignalDigital = 0;

            // The loop counts down so the highest channel index takes row 1. Input channels are
            // shown only when StateTypeIsCurrentState is false.
            for (int n = Constants.BinaryOutputCount + Constants.BinaryInputCount - 1; n >= 0; n--)
            {
                // An output is shown when its target is not Not_Used. An input is shown when its
                // target is not Not_Used, its ShowResult is true and the view is not in
                // current-state mode.
                if ((n < Constants.BinaryOutputCount &&
                      SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[n].Target !=
                      BinaryOutputContactTargets.Not_Used) ||
                     (n >= Constants.BinaryOutputCount &&
                      SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[
                          n - Constants.BinaryOutputCount].Target !=
                      BinaryInputContactTargets.Not_Used &&
                      SplashActivity.OwnerController.HardwareData.BinaryInputConfig.ContactDataList[
                          n - Constants.BinaryOutputCount].ShowResult == true &&
                      StateTypeIsCurrentState == false))
                {
                    // Example: if only outputs 0 and 1 are shown, output 1 is reached first and
                    // takes row 1, and output 0 takes row 2.
                    countersignalDigital++;
                    if (n < Constants.BinaryOutputCount)
                    {
                        // Every output trace starts at -PrefTime on its baseline, so the step code
                        // below can always read a previous point.
                        dataPointDigitalList[n].Add(new DataPoint(
                            -SplashActivity.OwnerController.PrefTime, countersignalDigital));
                        // The shared start time is added once for each shown output.
                        snapTimes.Add(-SplashActivity.OwnerController.PrefTime);
                        // time restarts for each output, so each output's frames are summed from
                        // the same start.
                        time = -SplashActivity.OwnerController.PrefTime;
                        // With no recorded results, or in current-state mode, the output trace is
                        // built from the planned frame timing rather than from measurements.
                        if (CurrentResultList.Count == 0 ||
                            StateTypeIsCurrentState == true)
                        {
                            // Each frame adds its TimeArray entry, so time is that frame's end.
                            // For example, entries 0.5 and 1.0 with PrefTime 0.1 give frame ends
                            // 0.4 and 1.4.
                            for (var frameIndex = 0; frameIndex < SplashActivity.OwnerController.TestNear.FrameList.Count; frameIndex++)
                            {
                                // The time array is indexed by frame, so it must have at least as
                                // many entries as FrameList.
                                time += SplashActivity.OwnerController.TestNear.TimeArray[frameIndex];
                                // A frame that uses external COMTRADE data and has a transient for
                                // this output is left out of the drawing. Its duration still moves
                                // time forward.
                                if (!(TestInfo.FrameInfoList[frameIndex].FrameType == FrameType.Transient &&
                                    !string.IsNullOrEmpty(SplashActivity.OwnerController.TestNear.FrameList[frameIndex].
                                    OriginalComtrade.BinOutConfig.BinaryOutputContacts[n].Transient)))
                                {
                                    // Bit n of BinOutShortCircuitContacts selects whether the
                                    // output starts high (1) or low (0). Each change-state step
                                    // then flips it.
                                    var shortCircuitContact = ((TestInfo.FrameInfoList[frameIndex].
                                        BinOutShortCircuitContacts >> n) & 1) == 1 ? 1 : 0;
                                    // Index 0 is the frame start (the end time minus TimeOut) and
                                    // index 5 is the frame end. Indices 1 to 4 are the cumulative
                                    // change times, each capped at the frame end. Example: start
                                    // 1, durations 0.2 and 0.3 give change times 1.2 and 1.5,
                                    // unless the frame ends first.
                                    double[] binaryOutputRepInfo =
                                    {
                                        time - TestInfo.FrameInfoList[frameIndex].TimeOut,
                                        -1, -1, -1, -1, time
                                    };
                                    // Each change time is capped at the frame end, so change times
                                    // past the frame all collapse onto index 5.
                                    binaryOutputRepInfo[1] = Math.Min(time - TestInfo.FrameInfoList[frameIndex].TimeOut +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState1[n], binaryOutputRepInfo[5]);
                                    binaryOutputRepInfo[2] = Math.Min(time - TestInfo.FrameInfoList[frameIndex].TimeOut +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState1[n] +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState2[n], binaryOutputRepInfo[5]);
                                    binaryOutputRepInfo[3] = Math.Min(time - TestInfo.FrameInfoList[frameIndex].TimeOut +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState1[n] +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState2[n] +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState3[n],binaryOutputRepInfo[5]);
                                    binaryOutputRepInfo[4] = Math.Min(time - TestInfo.FrameInfoList[frameIndex].TimeOut +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState1[n] +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState2[n] +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState3[n] +
                                                                      TestInfo.FrameInfoList[frameIndex].BinOutChangeState4[n], binaryOutputRepInfo[5]);

                                    // Two equal change times mean no further toggle. The chain of
                                    // branches below picks how many edges are drawn, from zero up
                                    // to four, and each trace ends back on the baseline at the
                                    // frame end.
                                    if (binaryOutputRepInfo[0] == binaryOutputRepInfo[1])
                                    {
                                        // No toggle: the level holds across the frame and drops to
                                        // the row at the end. For example, on row 2 with the bit
                                        // set: (start, 2.25), (end, 2.25), (end, 2).
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[0], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital));
                                    }
                                    else if(binaryOutputRepInfo[0] != binaryOutputRepInfo[1] &&
                                        binaryOutputRepInfo[1] == binaryOutputRepInfo[2])
                                    {
                                        // One toggle: the level flips at change time 1 and holds
                                        // to the frame end.
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[0], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[1], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[1], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital));
                                    }
                                    else if (binaryOutputRepInfo[0] != binaryOutputRepInfo[1] &&
                                        binaryOutputRepInfo[1] != binaryOutputRepInfo[2] &&
                                        binaryOutputRepInfo[2] == binaryOutputRepInfo[3])
                                    {
                                        // Two toggles: the level flips at times 1 and 2, so it is
                                        // back at its starting level for the rest of the frame.
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[0], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[1], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[1], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[2], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[2], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital));
                                    }
                                    else if (binaryOutputRepInfo[0] != binaryOutputRepInfo[1] &&
                                        binaryOutputRepInfo[1] != binaryOutputRepInfo[2] &&
                                        binaryOutputRepInfo[2] != binaryOutputRepInfo[3] &&
                                        binaryOutputRepInfo[3] == binaryOutputRepInfo[4])
                                    {
                                        // Three toggles: the level flips at times 1, 2 and 3, and
                                        // ends opposite to where it began.
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[0], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[1], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[1], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[2], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[2], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[3], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[3], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital));
                                    }
                                    else if(binaryOutputRepInfo[0] != binaryOutputRepInfo[1] &&
                                        binaryOutputRepInfo[1] != binaryOutputRepInfo[2] &&
                                        binaryOutputRepInfo[2] != binaryOutputRepInfo[3] &&
                                        binaryOutputRepInfo[3] != binaryOutputRepInfo[4])
                                    {
                                        // Four toggles: every change time is distinct and before
                                        // the frame end, so the level flips four times and ends at
                                        // its starting level.
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[0], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[1], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[1], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[2], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[2], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[3], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[3], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[4], countersignalDigital + (0.25 * (1 - shortCircuitContact))));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[4], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital + (0.25 * shortCircuitContact)));
                                        dataPointDigitalList[n].Add(new DataPoint(
                                            binaryOutputRepInfo[5], countersignalDigital));
                                    }
                                    // All six times are added, even when several are equal because
                                    // they were capped at the frame end.
                                    for (int repIndex = 0; repIndex < 6; repIndex++)
                                    {
                                        // Duplicates are kept as they are; nothing here removes
                                        // them.
                                        snapTimes.Add(binaryOutputRepInfo[repIndex]);
                                    }
                                }

                            }
                        }
                        else
                        {
                            // Starts at result 1, because point 0 is already the baseline start.
                            // TotalTime is divided by 10000 to get the x value in seconds. A
                            // change draws a vertical edge: the old level and then the new level
                            // at the same x.
                            for (var idx = 1; idx < CurrentResultList.Count; idx++)
                            {
                                // For example, a TotalTime of 25000 becomes 2.5 s, minus PrefTime.
                                // The same divisor is used for the inputs below.
                                var time2 = (CurrentResultList[idx].TotalTime / 10000.0) - SplashActivity.OwnerController.PrefTime;
                                // A value of 1 lands 0.25 above the row, and 0 lands on the row
                                // itself.
                                var value = (CurrentResultList[idx].BinaryOutputtValues[n] * 0.25) + countersignalDigital;
                                // This reads the last point of the trace; the start point added
                                // above guarantees that one exists.
                                if (value != dataPointDigitalList[n][dataPointDigitalList[n].Count - 1].GetY())
                                {
                                    dataPointDigitalList[n].Add(
                                        new DataPoint(time2,
                                        dataPointDigitalList[n][dataPointDigitalList[n].Count - 1].GetY()));
                                    dataPointDigitalList[n].Add(
                                        new DataPoint(time2, value));
                                    snapTimes.Add(time2);
                                }
                            }

                            // The trace holds its last level to TotalTimeResult, drops to the row
                            // and then runs flat to TmaxAll. TotalTimeResult is used without the
                            // 10000 divisor or the PrefTime shift.
                            dataPointDigitalList[n].Add(new DataPoint(
                                SplashActivity.OwnerController.TotalTimeResult,
                                dataPointDigitalList[n][dataPointDigitalList[n].Count - 1].GetY()));
                            dataPointDigitalList[n].Add(new DataPoint(
                                SplashActivity.OwnerController.TotalTimeResult,
                                countersignalDigital));
                            dataPointDigitalList[n].Add(new DataPoint(
                                TmaxAll,
                                countersignalDigital));

                            // Both closing times are added for each shown output.
                            snapTimes.Add(SplashActivity.OwnerController.TotalTimeResult);
                            snapTimes.Add(TmaxAll);
                        }
                    }
                    else
                    {
                        // Inputs read TripValues[n - 4]. This fixes the mapping to 4 outputs ahead
                        // of the inputs.
                        if (TminAll == 0 && CurrentResultList.Count > 0)
                        {
                            // When the window starts at 0 and results exist, the input's starting
                            // level comes from the first result row.
                            dataPointDigitalList[n].Add(new DataPoint(TminAll,
                            CurrentResultList[0].TripValues[n - 4] * 0.25 + countersignalDigital));
                        }
                        else if (CurrentResultList.Count > 1 && TminAll >= CurrentResultList[0].TotalTime && TminAll <= CurrentResultList[1].TotalTime)
                        {
                            // Here TminAll is compared with raw TotalTime values, without the
                            // 10000 divisor applied to the edge times below.
                            dataPointDigitalList[n].Add(new DataPoint(TminAll,
                            CurrentResultList[0].TripValues[n - 4] * 0.25 + countersignalDigital));
                        }
                        else
                        {
                            // Otherwise the input starts on its row, at the low level.
                            dataPointDigitalList[n].Add(new DataPoint(TminAll, countersignalDigital));
                        }

                        // TminAll is added once, and once more when the test is not running.
                        snapTimes.Add(TminAll);

                        if (!SplashActivity.OwnerController.IsTestRunning)
                        {
                            snapTimes.Add(TminAll);
                        }

                        // Same edge logic as the recorded outputs, but reading TripValues. Each
                        // change adds an old-level point and a new-level point at the same x.
                        for (var idx = 1; idx < CurrentResultList.Count; idx++)
                        {
                            var time2 = (CurrentResultList[idx].TotalTime / 10000.0) - SplashActivity.OwnerController.PrefTime;
                            // TripValues must have at least n - 4 + 1 entries for every shown
                            // input.
                            var value = (CurrentResultList[idx].TripValues[n - 4] * 0.25) + countersignalDigital;
                            if (value != dataPointDigitalList[n][dataPointDigitalList[n].Count - 1].GetY())
                            {
                                dataPointDigitalList[n].Add(
                                    new DataPoint(time2,
                                    dataPointDigitalList[n][dataPointDigitalList[n].Count - 1].GetY()));
                                dataPointDigitalList[n].Add(
                                    new DataPoint(time2, value));
                                snapTimes.Add(time2);
                            }
                        }

                        // Inputs close the same way as recorded outputs: hold to TotalTimeResult,
                        // drop to the row, run flat to TmaxAll.
                        dataPointDigitalList[n].Add(new DataPoint(
                            SplashActivity.OwnerController.TotalTimeResult,
                            dataPointDigitalList[n][dataPointDigitalList[n].Count - 1].GetY()));
                        dataPointDigitalList[n].Add(new DataPoint(
                            SplashActivity.OwnerController.TotalTimeResult,
                            countersignalDigital));
                        dataPointDigitalList[n].Add(new DataPoint(
                            TmaxAll,
                            countersignalDigital));
                        snapTimes.Add(SplashActivity.OwnerController.TotalTimeResult);
                        snapTimes.Add(TmaxAll);
                    }
                }
            }

            // Before the test runs, an output that another output's frame toggles is redrawn: its
            // points inside that frame are replaced by a copy of the edges of the toggling trace.
            if (SplashActivity.OwnerController.IsTestRunning == false && SplashActivity.OwnerController.IsResultReady == false)
            {
                // Outputs are checked from the highest index down, in the same order used to build
                // them.
                for (int binaryOutputIdx = Constants.BinaryOutputCount - 1; binaryOutputIdx >= 0; binaryOutputIdx--)
                {
                    // Unused outputs have empty traces, so they are skipped.
                    if (SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[binaryOutputIdx].Target !=
                        BinaryOutputContactTargets.Not_Used)
                    {
                        // Every frame is searched for toggle entries that name this output.
                        for (int frameIndex = 0; frameIndex < SplashActivity.OwnerController.TestNear.FrameList.Count; frameIndex++)
                        {
                            // BinOutToggle entries are compared with the output index; a match
                            // triggers the redraw below.
                            for (int repIndex = 0; repIndex < TestInfo.FrameInfoList[frameIndex].BinOutToggle.Count(); repIndex++)
                            {
                                // Reading [0] needs both traces to be non-empty; every shown
                                // output's trace has at least its start point.
                                if (TestInfo.FrameInfoList[frameIndex].BinOutToggle[repIndex] == binaryOutputIdx)
                                {
                                    // repIndex is used both as a position in BinOutToggle and as a
                                    // channel index into dataPointDigitalList.
                                    double beforeState = dataPointDigitalList[repIndex][0].GetY();
                                    // currentState is this output's starting level. beforeState is
                                    // the source trace's starting level, used to map its levels
                                    // onto this trace.
                                    double currentState = dataPointDigitalList[binaryOutputIdx][0].GetY();
                                    // The frame window is summed from TimeOut values, not from
                                    // TimeArray. For example, TimeOut values 1 and 2 with PrefTime
                                    // 0 give a window from 1 to 3 for frame 1.
                                    var frameEndTime = -SplashActivity.OwnerController.PrefTime;
                                    for (int frame = 0; frame <= frameIndex; frame++)
                                        frameEndTime += TestInfo.FrameInfoList[frame].TimeOut;
                                    // The window is beginTime (exclusive) to endTime (inclusive)
                                    // for removal below.
                                    var beginTime = frameEndTime - TestInfo.FrameInfoList[frameIndex].TimeOut;
                                    var endTime = frameEndTime;
                                    var updateDatalist = new List<DataPoint>();
                                    int indexUpdate = 0;
                                    // This stops at index 1, so the first point is never removed.
                                    // indexUpdate ends at the lowest index that was removed, and
                                    // that is where the new points are inserted.
                                    for (int index = dataPointDigitalList[binaryOutputIdx].Count - 1; index > 0; index--)
                                    {
                                        // Points strictly after beginTime and up to endTime are
                                        // removed, walking backwards so the later indices stay
                                        // valid.
                                        if (Convert.ToDouble(dataPointDigitalList[binaryOutputIdx][index].GetX()) > beginTime &&
                                            Convert.ToDouble(dataPointDigitalList[binaryOutputIdx][index].GetX()) <= endTime)
                                        {
                                            dataPointDigitalList[binaryOutputIdx].
                                                Remove(dataPointDigitalList[binaryOutputIdx][index]);
                                            indexUpdate = index;
                                        }
                                    }

                                    // The points that remain are copied, so the new points can be
                                    // inserted at indexUpdate without touching the live trace.
                                    for (int index = 0; index < dataPointDigitalList[binaryOutputIdx].Count; index++)
                                    {
                                        updateDatalist.Add(dataPointDigitalList[binaryOutputIdx][index]);
                                    }
                                    // beginCheck marks the first match; lastBeginTime ends at the
                                    // earliest matched x.
                                    var beginCheck = true;
                                    var lastBeginTime = 0.0;
                                    // The source trace is walked backwards and each match is
                                    // inserted at the same index. Each insert pushes the later
                                    // ones along, so the inserted points end up in ascending x
                                    // order.
                                    for (int index = dataPointDigitalList[repIndex].Count - 1; index >= 0; index--)
                                    {
                                        if (Convert.ToDouble(dataPointDigitalList[repIndex][index].GetX()) >= beginTime &&
                                                Convert.ToDouble(dataPointDigitalList[repIndex][index].GetX()) <= endTime)
                                        {
                                            // The default is 0, so a source level that matches
                                            // neither mapped value is drawn at y 0, below every
                                            // channel row.
                                            double beginState = 0;
                                            // The level of the source trace is mapped onto this
                                            // trace with inverted polarity. A level that matches
                                            // neither value maps to 0.
                                            if (dataPointDigitalList[repIndex][index].GetY() == beforeState)
                                                beginState = currentState + 0.25;
                                            if (dataPointDigitalList[repIndex][index].GetY() == beforeState + 0.25)
                                                beginState = currentState;
                                            // The first match is the latest in time. Its extra
                                            // currentState point ends up last, returning this
                                            // trace to its own level at the window's final edge.
                                            if (beginCheck == true)
                                            {
                                                beginCheck = false;
                                                updateDatalist.Insert(indexUpdate, new DataPoint(
                                            dataPointDigitalList[repIndex][index].GetX(), currentState));
                                            }
                                            updateDatalist.Insert(indexUpdate, new DataPoint(
                                            dataPointDigitalList[repIndex][index].GetX(), beginState));
                                            // After the walk this holds the earliest matched x.
                                            // The point inserted after the loop uses it.
                                            lastBeginTime = Convert.ToDouble(dataPointDigitalList[repIndex][index].GetX());
                                        }
                                    }
                                    // Inserted at the same index as the rest, this point comes
                                    // before the others and closes the step at currentState.
                                    updateDatalist.Insert(indexUpdate, new DataPoint(lastBeginTime, currentState));
                                    // The same list object is refilled rather than replaced, so
                                    // the digital list keeps its identity.
                                    dataPointDigitalList[binaryOutputIdx].Clear();
                                    for (int index = 0; index < updateDatalist.Count; index++)
                                    {
                                        dataPointDigitalList[binaryOutputIdx].Add(updateDatalist[index]);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Old binary series are dropped here; graph2 keeps showing them until RemoveAllSeries
            // further down.
            lineGraphBinaryInputOutputSeriesList.Clear();

            // The number of label rows must match SetMaxY so that each channel row lines up with
            // its label.
            if (SplashActivity.OwnerController.TestTemplate.CBtest.CBTestType == CBTestTypes.MinVoltageCB)
            {
                // With DCG_Check, rows 0 to 6 get seven labels; without it, rows 0 to 4 get five.
                if (SplashActivity.OwnerController.TestTemplate.CBtest.
                    MinimumVoltage.DCG_Check == true)
                {
                    // For example, a maximum y of 6 with seven labels gives one label per integer
                    // row, matching the channel rows counted from 1.
                    graph2.Viewport.SetMinY(0);
                    graph2.Viewport.SetMaxY(6);
                    staticLabelsFormatter = new StaticLabelsFormatter(graph2);
                    staticLabelsFormatter.SetVerticalLabels(new string[]
                    { " ", "AUX O", "AUX C", "L3", "L2", "L1", "V02+"});
                    graph2.GridLabelRenderer.LabelFormatter = staticLabelsFormatter;
                }
                else
                {
                    // The smallest layout: four channel rows plus the blank row 0.
                    graph2.Viewport.SetMinY(0);
                    graph2.Viewport.SetMaxY(4);
                    staticLabelsFormatter = new StaticLabelsFormatter(graph2);
                    staticLabelsFormatter.SetVerticalLabels(new string[]
                    { " ", "L3", "L2", "L1", "VO1+" });
                    graph2.GridLabelRenderer.LabelFormatter = staticLabelsFormatter;
                }
            }
            else
            {
                // All other test types use rows 0 to 10 with eleven labels. This set has one label
                // more than the one set in OnCreateView.
                graph2.Viewport.SetMinY(0);
                graph2.Viewport.SetMaxY(10);
                staticLabelsFormatter = new StaticLabelsFormatter(graph2);
                staticLabelsFormatter.SetVerticalLabels(new string[]
                { " ", "AUX O", "AUX C", "L3", "L2", "L1", "VO2+", "VC2+", "VO1+", "VC1+", "Binary"});
                graph2.GridLabelRenderer.LabelFormatter = staticLabelsFormatter;
            }

            // A white reference line spans from 0 to StateTime. StateTime is divided by 1000,
            // which implies it is stored in milliseconds.
            LineGraphSeries lineGraphSeries = new LineGraphSeries();
            // The reference line is built first, so it is entry 0 of the list and is added to
            // graph2 before any channel series.
            lineGraphSeries.Color = Color.White;
            // Both endpoints of the reference line are drawn as visible points.
            lineGraphSeries.DrawDataPoints = true;
            // Same 1500-point limit as the analog series; two points never reach it.
            lineGraphSeries.AppendData(new DataPoint(0, 0), false, 1500);
            lineGraphSeries.AppendData(
                new DataPoint(SplashActivity.OwnerController.TestTemplate.CBtest.TimingTest.StateTime / 1000.0, 0), false, 1500);
            lineGraphBinaryInputOutputSeriesList.Add(lineGraphSeries);
            // Collects the largest x of every non-empty trace, for graph2's x maximum.
            List<double> maxXList = new List<double>() { };

            // Walks all twelve lists. Lists of channels that were not shown are empty, so they add
            // no series.
            for (var binaryListIdx = 0; binaryListIdx < dataPointDigitalList.Count; binaryListIdx++)
            {
                // createSeries is true while a high run is open and not yet added to the list.
                bool createSeries = false;
                LineGraphSeries lineGraphSeriesDigital = new LineGraphSeries();
                List<double> YList = new List<double>() { };
                List<double> XList = new List<double>() { };
                for (int j = 0; j < dataPointDigitalList[binaryListIdx].Count; j++)
                {
                    YList.Add(dataPointDigitalList[binaryListIdx][j].GetY());
                    XList.Add(dataPointDigitalList[binaryListIdx][j].GetX());
                }

                // An empty trace adds nothing here, so it does not affect the x maximum.
                if (XList.Count > 0)
                {
                    maxXList.Add(XList.Max());
                }
                // YList.Min() is the trace's lowest level, normally its row. Points at that level
                // close a run.
                for (int j = 0; j < XList.Count; j++)
                {
                    // Only the parts above a trace's minimum level become series. Each run of such
                    // points is closed when the trace drops back to the minimum, so a run still
                    // open at the end of the trace is never added.
                    if (YList.Min() != dataPointDigitalList[binaryListIdx][j].GetY())
                    {
                        // A new series starts at a level change. For example, levels 1, 1.25,
                        // 1.25, 1 on row 1 give one series made of the two 1.25 points, added when
                        // the 1 is reached.
                        if (j == 0 || dataPointDigitalList[binaryListIdx][j - 1].GetY() != dataPointDigitalList[binaryListIdx][j].GetY())
                        {
                            lineGraphSeriesDigital = new LineGraphSeries();
                            // Channels 4, 6 and 8 get their own colours; all others are drawn in
                            // lime.
                            if (binaryListIdx == 4)
                            {
                                lineGraphSeriesDigital.Color = unchecked((int)0xFFFF5733);
                            }
                            else if (binaryListIdx == 6)
                            {
                                lineGraphSeriesDigital.Color = unchecked((int)0xFFDBFF33);
                            }
                            else if (binaryListIdx == 8)
                            {
                                lineGraphSeriesDigital.Color = unchecked((int)0xFF303F9F);
                            }
                            else
                            {
                                lineGraphSeriesDigital.Color = Color.Lime;
                            }
                            // A thickness of 20 draws each high run as a thick bar on its row.
                            lineGraphSeriesDigital.Thickness = 20;
                        }
                        // The point joins the current run, whether the series is new or
                        // continuing.
                        lineGraphSeriesDigital.AppendData(dataPointDigitalList[binaryListIdx][j], false, 1500);
                        createSeries = true;
                    }
                    else
                    {
                        // Reaching the minimum level adds the open run exactly once, then marks it
                        // closed.
                        if (createSeries == true)
                        {
                            lineGraphBinaryInputOutputSeriesList.Add(lineGraphSeriesDigital);
                            createSeries = false;
                        }
                    }
                }
                // This is inside the channel loop, so the x maximum is reapplied after each
                // channel with the maximum found so far.
                if (maxXList.Count > 0)
                {
                    graph2.Viewport.SetMaxX(maxXList.Max());
                }
            }

            // All series are removed before the rebuilt list is attached, so graph2 shows only
            // this pass's traces.
            graph2.ClearFocus();
            graph2.RemoveAllSeries();

            // The list order is the order of adding: the reference line first, then channels by
            // index and runs in time order.
            for (var lineBinaryGraphIdx = 0; lineBinaryGraphIdx < lineGraphBinaryInputOutputSeriesList.Count; lineBinaryGraphIdx++)
            {
                graph2.AddSeries(lineGraphBinaryInputOutputSeriesList[lineBinaryGraphIdx]);
            }
        }

        /// <summary>
        /// Rebuilds snapTimes as the cumulative end times of the frames, starting from -PrefTime.
        /// The loop stops at whichever of FrameList and TimeArray is shorter.
        /// </summary>
        private void SetTimeArrayAccordingToResultListAndSnapOfTimeArray()
        {
            // The time array is refreshed before it is read below.
            SplashActivity.OwnerController.CalculateTimeArrayAndStartTimeForCurrentState(false);
            snapTimes.Clear();
            // Example: PrefTime 0.1 and TimeArray entries 0.5 and 1.0 give snap times 0.4 and 1.4.
            var test = -SplashActivity.OwnerController.PrefTime;
            for (int k = 0;
                k < SplashActivity.OwnerController.TestNear.FrameList.Count && SplashActivity.OwnerController.TestNear.TimeArray.Count > k; k++)
            {
                test += SplashActivity.OwnerController.TestNear.TimeArray[k];
                snapTimes.Add(test);
            }
        }

        /// <summary>
        /// This redraws only the binary graph, refreshing TminAll and TmaxAll and the snap times
        /// first. It runs on the calling thread, so it touches graph2 directly.
        /// </summary>
        public void DrawDigitalSignalBinary()
        {
            double TminAll = this.TminAll, TmaxAll = this.TmaxAll;
            double startTimeTotal = 0, endTimeTotal = 0;
            SplashActivity.OwnerController.CalculateTminAllTmaxAllAndStartTimeTotalEndTimeTotal(
                true, ref TminAll, ref TmaxAll, ref startTimeTotal, ref endTimeTotal);
            this.TminAll = TminAll;
            this.TmaxAll = TmaxAll;
            // The window is refreshed first because the binary build reads TminAll and TmaxAll.
            // The snap times are then reset before the build appends its own.
            SetTimeArrayAccordingToResultListAndSnapOfTimeArray();
            // Unlike fillAndDrawSignals, nothing here moves work to a pool thread or posts it, so
            // the caller's thread must be the one that may touch graph2.
            CalculateBinaryInputAndOutputPPL();
        }
        /// <summary>
        /// Each GetBitmap method returns a snapshot of one graph as drawn when called: this one
        /// voltage, GetBitmap1 current, GetBitmap2 binary.
        /// </summary>
        public Bitmap GetBitmap()
        {
            return graph.TakeSnapshot();
        }
        public Bitmap GetBitmap1()
        {
            return graph1.TakeSnapshot();
        }
        public Bitmap GetBitmap2()
        {
            return graph2.TakeSnapshot();
        }

        /// <summary>
        /// Copies the new x range to all three graphs so they scroll together. Re-adding the series
        /// forces them to redraw. The call is skipped while isStartEndTest is set.
        /// </summary>
        public void OnXAxisBoundsChanged(double p0, double p1, OnXAxisBoundsChangedListenerReason p2)
        {
            // A null cBTestActivityData makes this throw, so the fragment must come from
            // NewInstance before any graph is moved.
            if (!cBTestActivityData.isStartEndTest)
            {
                // The new range is copied to all three graphs, the one that raised it included.
                graph.Viewport.SetMinX(p0);
                graph.Viewport.SetMaxX(p1);
                graph1.Viewport.SetMinX(p0);
                graph1.Viewport.SetMaxX(p1);
                graph2.Viewport.SetMinX(p0);
                graph2.Viewport.SetMaxX(p1);
                // Series are removed and added again in the same order. The binary list is walked
                // twice, so each entry is re-added once.
                graph.RemoveSeries(lineGraphVoltageSeries);
                graph1.RemoveSeries(lineGraphCurrentSeries);
                for (int i = 0; i < lineGraphBinaryInputOutputSeriesList.Count; i++)
                {
                    graph2.RemoveSeries(lineGraphBinaryInputOutputSeriesList[i]);
                }
                graph.AddSeries(lineGraphVoltageSeries);
                graph1.AddSeries(lineGraphCurrentSeries);
                for (int i = 0; i < lineGraphBinaryInputOutputSeriesList.Count; i++)
                {
                    graph2.AddSeries(lineGraphBinaryInputOutputSeriesList[i]);
                }
            }
        }
    }
        #endregion
}
