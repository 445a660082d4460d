using System.Collections.Generic;
using LorroVan.Room;
using QuareLia.Arithmetic;
using ZedGraph;

namespace LorroVan.AMProSequencer
{
    /// <summary>
    /// Row of FragInfo.TableOutput that holds the phases (rows 0 to 2 are magnitude, phase and
    /// frequency of every channel, in the order the device packet sends them; phase is scaled
    /// with GetMiliP, the other two with GetMili).
    /// </summary>
    public enum DataTableIndexResultDataList
    {
        Phase = 1
    }

    /// <summary>
    /// Serial link outputs written as numbers into ExtraSettingConfig.BinaryLinkeSerial (SSn is
    /// link n, the same numbers the transformer templates write directly).
    /// </summary>
    public enum BinaryOutputTargets
    {
        SS5 = 5,
        SS6 = 6,
        SS7 = 7,
        SS8 = 8,
        SS9 = 9,
        SS10 = 10,
        SS11 = 11,
        SS12 = 12,
        SS13 = 13
    }

    /// <summary>
    /// Indexes of the measured voltage / current curves in SignalViewData.LineItemAnalogActualValue
    /// (the number in the name is the index).
    /// </summary>
    public enum AnalogVoltageSignals
    {
        e00_V1rms = 0
    }
    public enum AnalogCurrentSignals
    {
        e06_I2rms = 6
    }

    /// <summary>
    /// Curves of the Lissajous and impedance views, and the sequencer's calibration value lists.
    /// </summary>
    public partial class AMProSequencerController
    {
        /// <summary>
        /// The room part of this controller, for callers that hold the sequencer and raise room
        /// events through it.
        /// </summary>
        public RoomController RoomController => this;

        #region Lissajous / CT excitation curves
        /// <summary>
        /// Lissajous (XY) curve of the first signal-view operation, NumberOfPointInGraph points,
        /// made by InitialLissajousLineItem.
        /// </summary>
        public LineItem Lissajous_lineItem { get; set; }
        /// <summary>
        /// Saturation curve of the CT/CVT excitation test (hidden until filled).
        /// </summary>
        public LineItem SaturationCurve { get; set; }
        /// <summary>
        /// Start-time (orange) and end-time (blue) markers of the Lissajous view.
        /// </summary>
        public LineItem CircleItemOrange { get; set; }
        public LineItem CircleItemBlue { get; set; }
        /// <summary>
        /// Knee-point markers of the excitation curve, made by InitialLineItemOrangeAndBlueAndKnee.
        /// </summary>
        public LineItem Knee { get; set; }
        public LineItem Knee50Percent { get; set; }
        public LineItem KneeCurrentCorrectionStart { get; set; }
        public LineItem KneeCurrentCorrectionEnd { get; set; }
        #endregion

        #region Impedance view
        /// <summary>
        /// Curves of the impedance ramps drawn on the impedance view (InitImpedanceViewCurveList).
        /// </summary>
        public List<LineItem> ImpedanceRampCurve { get; set; }
        /// <summary>
        /// Marker of the running impedance-ramp point.
        /// </summary>
        public LineItem SweepImpedanceRampCurve { get; set; }
        #endregion

        #region Calibration
        /// <summary>
        /// Calibration values, row by row, that the calibration tables (DtblCalibration*) show and
        /// that UploadCalibrationData sends in this order: analog output, voltage/current, binary
        /// input, analog input.
        /// </summary>
        public List<Content> CalibrationAnalogOutputList { get; set; }
        public List<Content> CalibrationVoltageCurrentList { get; set; }
        public List<Content> CalibrationBinaryInputList { get; set; }
        public List<Content> CalibrationAnalogInputList { get; set; }
        #endregion
    }
}
