using QuareLia;
using QuareLia.DataManager;
using System.Collections.Generic;
using ZedGraph;

namespace LorroVan.Master
{
    /// <summary>
    /// State the master keeps for every test type and the steps of the device loop each test type
    /// fills in: getting ready to start, using the results, clearing them, the frame-change ack, the
    /// graph and report parts. A master without a test type has none of these to do.
    /// </summary>
    public partial class MasterController
    {
        #region State
        /// <summary>
        /// Settings of the characteristic (impedance / time) view, made by InitCharacteristicViewSaveLoad.
        /// </summary>
        public CharacteristicViewExtraData CharacteristicViewData { get; set; }

        /// <summary>
        /// Curves of the measured analog values and binary inputs (actual values of the device),
        /// NumberOfLineItemPart curves per signal, filled by CalculateLineItemActualMainAndItsRMS.
        /// </summary>
        public List<LineItem> LineItemAnalogActualValueMain { get; set; }
        public List<LineItem> LineItemDigitalActualValueMain { get; set; }

        /// <summary>
        /// Excel report file of the room (made in InitialData, disposed with the room).
        /// </summary>
        public AMProUILibrary.WorkWithExcelFile MyExcelFile { get; set; }

        /// <summary>
        /// Greatest number of points one search set may take (search tests of the medium rooms).
        /// </summary>
        public QuareLia.Arithmetic.Content SearchMaxPointNumber { get; set; }

        /// <summary>
        /// Curves of a relay characteristic in the characteristic view (differential and
        /// V/I-starting rooms and the sequencer's differential view), filled by the Rio
        /// GenerateTripCharGraphics / GenerateSystemGraphic methods: the operating characteristic
        /// (phase-to-phase and phase-to-earth, the latter also as a list of red segments), its upper
        /// and lower tolerance bands, the idiff&gt;, idiff&gt;&gt; and slope lines, and MaxX, the
        /// right end those lines are drawn to (a field: the Rio methods take it by ref).
        /// </summary>
        public LineItem MainCharacteristicLLLineItem { get; set; }
        public LineItem MainCharacteristicLNLineItem { get; set; }
        public List<LineItem> MainCharacteristicLNListRedLineItemList { get; set; }
        public LineItem UpBandToleranceLLLineItem { get; set; }
        public LineItem UpBandToleranceLNLineItem { get; set; }
        public LineItem LowBandToleranceLLLineItem { get; set; }
        public LineItem LowBandToleranceLNLineItem { get; set; }
        public LineItem IdiffGLineItem { get; set; }
        public LineItem IdiffGGLineItem { get; set; }
        public LineItem SlopeLineItem { get; set; }
        public double MaxX;
        #endregion

        #region Device loop
        /// <summary>
        /// Builds the test packages of the room before the start command is sent.
        /// </summary>
        public virtual void RoomGetReadyToStart()
        {

        }

        /// <summary>
        /// Takes the results of the current package after the device has finished it.
        /// </summary>
        protected virtual void RoomUseTestResults()
        {

        }

        /// <summary>
        /// Clears the room's own results; false keeps them (ClearResult then stops).
        /// </summary>
        protected virtual bool RoomClearResults()
        {
            return true;
        }

        /// <summary>
        /// The device acknowledged a change of frame at changeTime with the fragment data it now runs.
        /// </summary>
        protected virtual void RoomChangeFrameAck(int changeTime, int[] ChangeFrame_FragInfoData, byte ChangeFrame_TripStatus)
        {

        }

        /// <summary>
        /// Checks the binary inputs of a result for the automatic up/down steps of a frame.
        /// </summary>
        protected virtual void CheckBinaryForAutoUpAutoDown(byte ChangeFrame_TripStatus, _Frame frame, bool onlyCheckForAuto)
        {

        }

        /// <summary>
        /// At the start of a test: rooms other than the sequencer drop their earlier results.
        /// </summary>
        public virtual void ClearTestResultIfIsNotSequencer()
        {

        }

        /// <summary>
        /// Intermediate (online) results of the running package have arrived.
        /// </summary>
        public virtual void OnOnlineOnlineTestResultChange()
        {

        }
        #endregion

        #region View changes
        public virtual void OnStopChange()
        {

        }
        public virtual void OnRelativeAbsolutePrimarySecondaryChange()
        {

        }
        public virtual void OnTimeCycleChange()
        {

        }
        public virtual void OnRioChangeWhenTestIsClear()
        {

        }
        public virtual void UpdateGraphVisibility()
        {

        }
        #endregion

        #region Init
        protected virtual void InitCharacteristicViewSaveLoad()
        {
            CharacteristicViewData = new CharacteristicViewExtraData();
        }

        /// <summary>
        /// Sets up the signal view data of the test type.
        /// </summary>
        public virtual void InitSignalViewSaveLoad()
        {

        }
        #endregion

        #region Actual values
        /// <summary>
        /// Files of the older layout hold no calibration values before the measured values (their
        /// first value, the time word of the first sample, is 0), so the curves are built from the
        /// first value on.
        /// </summary>
        public void CalculateLineItemActualMainAndItsRMSOldFiles(int startIndex)
        {
            CalculateLineItemActualMainAndItsRMS(startIndex, false);
        }

        /// <summary>
        /// After a full rebuild of the measured curves: the RMS and phase curves of every measured
        /// analog signal and binary input, each on its own worker thread (busy flags: analog j,
        /// measured inputs j + 12, binaries i + 18); returns when all have finished.
        /// </summary>
        private void CalculatOnlyPhaseAndRMS()
        {
            int analogCount = LineItemAnalogActualValueMain.Count / Constants.NumberOfLineItemPart;
            int digitalCount = LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart;
            bool[] busy = new bool[analogCount + digitalCount];
            for (int state = 0; state < analogCount; state++)
            {
                int channelIndex = state < Constants.NumberOFSignalsBeforActualInMainLineItem ? state : state - Constants.NumberOFSignalsBeforActualInMainLineItem;
                var points = LineItemAnalogActualValueMain[state].Points;
                double lastTime = points.Count > 0 ? points[points.Count - 1].X : 0;
                // The output frequency at the last sample tells whether the signal is AC, as in
                // the incremental calculation.
                CreatePhaseAddedForContinuseFrequency(channelIndex);
                SignalResult rms = CalculatePointByTimeAnySignal(SignalViewCalculateType.AnalogOutputSignal, channelIndex == 5 ? 3 : channelIndex, -1, BothRMSINS.all, false, lastTime, 0, -1, true);
                busy[state] = true;
                if (state < Constants.NumberOFSignalsBeforActualInMainLineItem)
                    CalculateValueAndFrequency(busy, rms, state);
                else
                    CalculateActualMainValueAndFrequency(busy, rms, channelIndex);
            }
            for (int i = 0; i < digitalCount; i++)
            {
                busy[analogCount + i] = true;
                CalculateValueAndFrequency(busy, i);
            }
            while (System.Array.IndexOf(busy, true) >= 0)
            {
                System.Threading.Thread.Sleep(1);
            }
        }
        #endregion

        #region Report
        /// <summary>
        /// The report as HTML; a room without a report form gives what HtmlData holds.
        /// </summary>
        public virtual string GenerateHTML()
        {
            return HtmlData == null ? "" : HtmlData.ToString();
        }

        /// <summary>
        /// XRio values the report links to.
        /// </summary>
        protected virtual List<LinkToXRioReport> GetLinkRefrences()
        {
            return new List<LinkToXRioReport>();
        }
        #endregion
    }
}
