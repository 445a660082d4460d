/*
 * Holds one disturbance recording read from a CFG/DAT file pair: analog and digital signals with
 * sample values on a common time base in microseconds, plus a 12-row DataTable that maps six
 * voltage rows and six current rows to recorded analog channels, with scale, primary/secondary and
 * min/max cells. Import reads both files into CfgRecords and DatRecords,
 * ReadDataFrom_cfg_dat_Records parses them into signals and time, and DoAfterLoadComtrade assigns
 * channels to rows before UpdateAnalogChannelSelection refreshes every row. The Update methods
 * push a row's edited cell into its referenced AnalogSignal and recompute that row's displayed min
 * and max. GetXml and LoadXml persist the raw records and the editable row cells, and LoadXml
 * rebuilds the signals by running the parser again. Copy and the copy constructor remap the
 * table's reference column to the copy's own signals, and GetSparseComtrade resamples a clone onto
 * a new time grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZedGraph;
using System.IO;
using System.Text;
using System.Linq;
using MySystem.Windows.Forms;
using System.Drawing;
using QuareLia.ComponentModel;
using QuareLia.Arithmetic;
using System.Xml.Linq;
using System.Xml;

namespace QuareLia.DataManager
{
    public class Comtrade : IDisposable
    {
        #region Constructor
        /// <summary>
        /// Stores the shared configuration objects first, because the Content fields below and
        /// InitializeDataTable read XRioData, GlobalSetting and HardwareData. Every list starts
        /// empty, so a new instance has no signals, no records and no time samples until Import,
        /// LoadXml or Copy fills them.
        /// </summary>
        public Comtrade(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, BinaryOutput binOutConfig)
        {
            this.XRioData = xRioData;
            this.HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;
            this.BinOutConfig = binOutConfig;

            this.ErrorWarnings = new List<ErrorWarning>();
            this.CfgRecords = new List<string>();
            this.DatRecords = new List<string>();
            this.AnalogSignals = new List<AnalogSignal>();
            this.DigitalSignals = new List<DigitalSignal>();

            #region Initialize Data
            this.SampleRate = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Frequency, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true) { Tag = "SampleRate" };
            this.MainFrequency = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Frequency, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin) { Tag = "MainFrequency" };
            // StationName and DeviceId are text Contents that ReadDataFrom_cfg_dat_Records fills
            // from the first CFG record and Export writes back as the first record.
            this.StationName = new Arithmetic.Content("", this.XRioData) { Tag = "StationName" };
            this.DeviceId = new Arithmetic.Content("", this.XRioData) { Tag = "DeviceId" };
            // RevisionYear starts at 1999 and keeps that value when the first CFG record has only
            // two fields.
            this.RevisionYear = new Arithmetic.Content(this.GlobalSetting, FormatTypes.NoUnit_Integer, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1999, Constants.DoubleMax, Constants.DoubleMin) { Tag = "RevisionYear" };
            // LineFrequency starts at 50 and is the value Export writes as the frequency record;
            // import reads that record into MainFrequency instead, so within this class only Copy
            // changes LineFrequency.
            this.LineFrequency = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Frequency, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 50, Constants.DoubleMax, Constants.DoubleMin) { Tag = "LineFrequency" };
            this.FileName = "";
            this.UsedSampleRate = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Frequency, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.NominalComtradeSampleRate, 0) { Tag = "UsedSampleRate" };
            // StartTime and EndTime are in seconds; ReadDataFrom_cfg_dat_Records sets their values
            // and maxima from the last time sample divided by 1000000.
            this.StartTime = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, 0) { Tag = "StartTime" };
            this.EndTime = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, 0) { Tag = "EndTime" };
            this.MaxSampleRate = new Arithmetic.Content("", this.XRioData, true) { Tag = "MaxFrequency" };
            // The trigger time and the two vertical-line texts are set by the parser only when the
            // CFG holds start and trigger records, so they stay 0 and empty otherwise.
            TriggerTimeForSignalView = 0;
            TriggerForVerticalLine = "";
            StartForVerticalLine = "";
            this.T = new List<int>();
            // Runs last because it reads HardwareData.AnalogeRowVisibility and builds Content
            // cells from GlobalSetting and XRioData, which are assigned above.
            this.InitializeDataTable();
            #endregion
        }
        /// <summary>
        /// Deep copy: the chained constructor builds a fresh table and empty lists, then records,
        /// signals (through Clone), table cells and time are copied from other. StationName,
        /// DeviceId, RevisionYear, LineFrequency, MaxSampleRate and Path are not copied here and
        /// keep the chained constructor's values; Copy assigns all of these except Path.
        /// </summary>
        public Comtrade(Comtrade other)
            : this(other.XRioData, other.HardwareData, other.GlobalSetting, other.BinOutConfig)
        {
            // ErrorWarnings is replaced by a cloned list rather than sharing other's list.
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            this.AnalogSignals.Clear();
            this.DigitalSignals.Clear();
            // string.Clone returns the same instance, so these loops fill new lists with the same
            // record texts; strings are immutable, so that is enough for independent lists.
            foreach (string str in other.CfgRecords)
            {
                this.CfgRecords.Add(str.Clone().ToString());
            }
            foreach (string str in other.DatRecords)
            {
                this.DatRecords.Add(str.Clone().ToString());
            }
            // Signals are cloned in the same order as other's, which the reference-column
            // remapping below depends on.
            foreach (AnalogSignal analogSignal in other.AnalogSignals)
            {
                this.AnalogSignals.Add((AnalogSignal)analogSignal.Clone());
            }
            foreach (DigitalSignal digitalSignal in other.DigitalSignals)
            {
                this.DigitalSignals.Add((DigitalSignal)digitalSignal.Clone());
            }
            // Column index follows the order of InitializeDataTable: 0 signal, 1 channel, 2 scale,
            // 3 min, 4 max, 5 primary, 6 secondary, 7 PS, 8 color, 9 visible, 10 reference signal.
            // Content columns are cloned, the reference column is remapped, and the remaining
            // columns are copied as they are.
            for (int i = 0; i < this.DTBLAnalogSignal.Columns.Count; i++)
            {
                switch (i)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        {
                            // The placeholder Content that InitializeDataTable put in each cell is
                            // disposed before other's cell clone takes its place.
                            for (int l = 0; l < this.DTBLAnalogSignal.Rows.Count; l++)
                            {
                                (this.DTBLAnalogSignal.Rows[l][i] as Arithmetic.Content).Dispose();
                                this.DTBLAnalogSignal.Rows[l][i] = (other.DTBLAnalogSignal.Rows[l][i] as Arithmetic.Content).Clone();
                            }//for (int l = 0; l < this.DTBLAnalogSignal.Rows.Count; l++)
                            break;
                        }
                    case 10:
                        {
                            for (int l = 0; l < this.DTBLAnalogSignal.Rows.Count; l++)
                            {
                                // A DBNull or null reference cell in other fails the is-test, so
                                // the copy's cell is cleared as well.
                                if (!(other.DTBLAnalogSignal.Rows[l][i] is AnalogSignal))
                                {
                                    this.DTBLAnalogSignal.Rows[l][i] = null;
                                }
                                else
                                {
                                    // The referenced signal must be an element of
                                    // other.AnalogSignals: its position there picks the clone at
                                    // the same position in this.AnalogSignals, so the row points
                                    // at this instance's signal and not at other's.
                                    int index = other.AnalogSignals.IndexOf(other.DTBLAnalogSignal.Rows[l][i] as AnalogSignal);
                                    this.DTBLAnalogSignal.Rows[l][i] = this.AnalogSignals[index];
                                }
                            }//for (int l = 0; l < this.DTBLAnalogSignal.Rows.Count; l++)
                            break;
                        }
                    default:
                        {
                            for (int l = 0; l < this.DTBLAnalogSignal.Rows.Count; l++)
                            {
                                // Channel text, PS text or value, the Color and the visibility
                                // bool are copied as they are.
                                this.DTBLAnalogSignal.Rows[l][i] = other.DTBLAnalogSignal.Rows[l][i];
                            }//for (int l = 0; l < this.DTBLAnalogSignal.Rows.Count; l++)
                            break;
                        }
                }//switch (i)
            }//for (int i = 0; i < this.DTBLAnalogSignal.Columns.Count; i++)
            // The null-conditional Count makes the comparison false when BinaryOutputContacts is
            // null, so the loop is skipped. Each contact that has a reference gets a cloned
            // DigitalSignal; this BinOutConfig was taken from other through the chained
            // constructor.
            for (int i = 0; i < this.BinOutConfig.BinaryOutputContacts?.Count; i++)
            {
                if (other.BinOutConfig.BinaryOutputContacts[i].ReferenceSignal != null)
                    this.BinOutConfig.BinaryOutputContacts[i].ReferenceSignal = other.BinOutConfig.BinaryOutputContacts[i].ReferenceSignal.Clone() as DigitalSignal;
            }
            // T holds ints, so AddRange gives this instance its own copy of the time base.
            this.T.AddRange(other.T);
            // Content values are copied into the Contents that the chained constructor created, so
            // this instance keeps its own objects.
            this.SampleRate.Copy(other.SampleRate);
            this.MainFrequency.Copy(other.MainFrequency);
            this.FileName = other.FileName;
            this.UsedSampleRate.Copy(other.UsedSampleRate);
            this.StartTime.Copy(other.StartTime);
            this.EndTime.Copy(other.EndTime);
            this.TriggerTimeForSignalView = other.TriggerTimeForSignalView;
            this.StartForVerticalLine = other.StartForVerticalLine;
            this.TriggerForVerticalLine = other.TriggerForVerticalLine;
        }
        ~Comtrade() 
        {
        }
        #endregion

        #region Propreties
        /// <summary>
        /// Comtrade error and warning
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Global XRio data container
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        /// <summary>
        /// Global Hardware data configuration
        /// </summary>
        public HardwareConfiguration HardwareData { get; set; }
        /// <summary>
        /// Global setting
        /// </summary>
        public GlobalSetting GlobalSetting { get; set; }
        /// <summary>
        /// Binary output configuration data
        /// </summary>
        public BinaryOutput BinOutConfig { get; set; }
        /// <summary>
        /// CFG file path
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// String list of CFG file
        /// </summary>
        public List<string> CfgRecords { get; set; }
        /// <summary>
        /// String list of DAT file
        /// </summary>
        public List<string> DatRecords { get; set; }
        /// <summary>
        /// Comtrade analog signal data view table
        /// </summary>
        public DataTable DTBLAnalogSignal { get; set; }
        /// <summary>
        /// Comtrade sample rate
        /// </summary>
        public Arithmetic.Content SampleRate { get; set; }
        /// <summary>
        /// Comtrade station name
        /// </summary>
        public Arithmetic.Content StationName { get; set; }
        /// <summary>
        /// Comtrade device id
        /// </summary>
        public Arithmetic.Content DeviceId { get; set; }
        /// <summary>
        /// Comtrade revision year
        /// </summary>
        public Arithmetic.Content RevisionYear { get; set; }
        /// <summary>
        /// Comtrade line frequency
        /// </summary>
        public Arithmetic.Content LineFrequency { get; set; }
        /// <summary>
        /// Comtrade main frequency
        /// </summary>
        public Arithmetic.Content MainFrequency { get; set; }
        /// <summary>
        /// Comtrade maximum sample rate
        /// </summary>
        public Arithmetic.Content MaxSampleRate { get; set; }
        /// <summary>
        /// Comtrade using sample rate
        /// </summary>
        public Arithmetic.Content UsedSampleRate { get; set; }
        /// <summary>
        /// Comtrade start time
        /// </summary>
        public Arithmetic.Content StartTime { get; set; }
        /// <summary>
        /// Comtrade end time
        /// </summary>
        public Arithmetic.Content EndTime { get; set; }
        /// <summary>
        /// Comtrade trigger time in signal view
        /// </summary>
        public double TriggerTimeForSignalView { get; set; }
        /// <summary>
        /// Comtrade start vertical line in signal view
        /// </summary>
        public string StartForVerticalLine { get; set; }
        /// <summary>
        /// Comtrade trigger vertical line in signal view
        /// </summary>
        public string TriggerForVerticalLine { get; set; }
        /// <summary>
        /// Comtrade analog signal list
        /// </summary>
        public List<AnalogSignal> AnalogSignals { get; set; }
        /// <summary>
        /// Comtrade digital signal list
        /// </summary>
        public List<DigitalSignal> DigitalSignals { get; set; }
        /// <summary>
        /// Comtrade total of analog and digital signal
        /// </summary>
        public int TotalNumberOfChannels
        {
            // Analog plus digital count; Export writes it as the first field of the second CFG
            // record, and import reads that field back as firstRowContentsLength to find the
            // records after the channel list.
            get { return AnalogSignals.Count + DigitalSignals.Count; }
        }
        /// <summary>
        /// List of Comtrade time in uS
        /// </summary>
        public List<int> T { get; set; }
        /// <summary>
        /// Comtrade file name
        /// </summary>
        public string FileName { get; set; }
        #endregion

        #region Initialize Data
        /// <summary>
        /// Builds the signal table: eleven object columns and twelve rows in signalTypes order, the
        /// first six voltage rows and the last six current rows. Row i takes its visibility from
        /// AnalogeRowVisibility[i], so that list needs at least twelve entries. Scale, min, max,
        /// primary and secondary start read-only and become editable only when
        /// UpdateAnalogChannelSelection links a visible row to a signal.
        /// </summary>
        private void InitializeDataTable()
        {
            List<bool> analogVisibility = this.HardwareData.AnalogeRowVisibility;

            this.DTBLAnalogSignal = new DataTable();
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colSignal.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colChannel.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colScale.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colMin.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colMax.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colPrimary.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colSecondary.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colPS.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colColor.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colVisible.ToString(), typeof(object));
            this.DTBLAnalogSignal.Columns.Add(ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString(), typeof(object));

            // A bare boolean column name as RowFilter keeps only rows whose colVisible value is
            // true in DefaultView, while Rows still holds all twelve rows for code that indexes by
            // row number.
            this.DTBLAnalogSignal.DefaultView.RowFilter = ComtradeDTBLAnalogColumnName.colVisible.ToString();

            PowerTypes[] signalTypes =
            {
                PowerTypes.VL1E, PowerTypes.VL2E, PowerTypes.VL3E,
                PowerTypes.VL1E_1, PowerTypes.VL2E_1, PowerTypes.VL3E_1,
                PowerTypes.IL1, PowerTypes.IL2, PowerTypes.IL3,
                PowerTypes.IL1_1, PowerTypes.IL2_1, PowerTypes.IL3_1
            };
            for (int i = 0; i < signalTypes.Length; i++)
            {
                // Indexes 0 to 5 are voltage rows and 6 to 11 current rows; SetPrimarySecondary
                // uses the same i < 6 split to choose voltage or current nominal values.
                bool isVoltage = i < 6;
                FormatTypes formatType = isVoltage ? FormatTypes.Voltage : FormatTypes.Current;
                Color backColor = isVoltage ? Color.LemonChiffon : Color.White;

                // Slot 10, the reference signal, is left null, which Rows.Add stores as the column
                // default DBNull until a signal is assigned.
                object[] rowValues = new object[11];
                Arithmetic.Content signalName = new Arithmetic.Content(EnumExtentions.GetDescription(signalTypes[i], 0), this.XRioData, false) { ReadOnly = true };
                if (!isVoltage)
                {
                    signalName.DefaultBackColor = backColor;
                }
                rowValues[0] = signalName;
                rowValues[1] = new Arithmetic.Content("", this.XRioData, false);
                rowValues[2] = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_ForComtradeSignalScale, this.XRioData, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly, 0, 1000000, -1000000) { ReadOnly = true, DefaultBackColor = backColor };
                rowValues[3] = new Arithmetic.Content(this.GlobalSetting, formatType, this.XRioData, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly, 0, Constants.DoubleMax, Constants.DoubleMin) { ReadOnly = true, DefaultBackColor = backColor };
                rowValues[4] = new Arithmetic.Content(this.GlobalSetting, formatType, this.XRioData, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly, 0, Constants.DoubleMax, Constants.DoubleMin) { ReadOnly = true, DefaultBackColor = backColor };
                rowValues[5] = new Arithmetic.Content(this.GlobalSetting, formatType, this.XRioData, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly, 0, Constants.DoubleMax, Constants.DoubleMin)
                { ReadOnly = true, DefaultBackColor = backColor, BlockMultiplier = true };
                rowValues[6] = new Arithmetic.Content(this.GlobalSetting, formatType, this.XRioData, TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly, 0, Constants.DoubleMax, Constants.DoubleMin)
                { ReadOnly = true, DefaultBackColor = backColor, BlockMultiplier = true };
                rowValues[7] = new Arithmetic.Content("", this.XRioData, false);
                rowValues[8] = isVoltage ? Color.FromArgb(0, 0, 255) : Color.FromArgb(255, 0, 0);
                // This flag drives both the DefaultView filter and whether a row can receive a
                // signal in DoAfterLoadComtrade and UpdateAnalogChannelSelection.
                rowValues[9] = analogVisibility[i];
                this.DTBLAnalogSignal.Rows.Add(rowValues);
            }
        }

        #endregion

        #region Update Data

        /// <summary>
        /// Update Comtrade signal scale
        /// </summary>
        /// <param name="rowIndex">Comtrade signal index</param>
        public void UpdateSignalScale(int rowIndex)
        {
            // Pushes the row's scale cell into its referenced signal, then recomputes the
            // displayed min and max as the signal's Min or Max times ScaleWithPS divided by 100,
            // the scale being a percent. For example Max 400 with ScaleWithPS 50 shows 200. A row
            // without a reference signal is left unchanged.
            AnalogSignal analogSignal = this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] as AnalogSignal;
            if (analogSignal != null)
            {
                analogSignal.Scale = (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).Value;
                (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colMin.ToString()] as Arithmetic.Content).Value = analogSignal.Min * analogSignal.ScaleWithPS / 100d;
                (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colMax.ToString()] as Arithmetic.Content).Value = analogSignal.Max * analogSignal.ScaleWithPS / 100d;
            }
        }//public void UpdateSignalScale(int rowIndex)
        /// <summary>
        /// Update Comtrade signal primary
        /// </summary>
        /// <param name="rowIndex">Comtrade signal index</param>
        public void UpdatePrimaryValue(int rowIndex)
        {
            // Same pattern as UpdateSignalScale for the primary cell: the signal takes the new
            // value first, and min and max are recomputed afterwards because ScaleWithPS is read
            // again after the change.
            AnalogSignal analogSignal = this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] as AnalogSignal;
            if (analogSignal != null)
            {
                analogSignal.Primary = (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).Value;
                (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colMin.ToString()] as Arithmetic.Content).Value = analogSignal.Min * analogSignal.ScaleWithPS / 100d;
                (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colMax.ToString()] as Arithmetic.Content).Value = analogSignal.Max * analogSignal.ScaleWithPS / 100d;
            }
        }
        /// <summary>
        /// Update Comtrade signal secondary
        /// </summary>
        /// <param name="rowIndex">Comtrade signal index</param>
        public void UpdateSecondaryValue(int rowIndex)
        {
            // Mirror of UpdatePrimaryValue for the secondary cell; min and max are recomputed
            // after the signal takes the new value.
            AnalogSignal analogSignal = this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] as AnalogSignal;
            if (analogSignal != null)
            {
                analogSignal.Secondary = (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).Value;
                (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colMin.ToString()] as Arithmetic.Content).Value = analogSignal.Min * analogSignal.ScaleWithPS / 100d;
                (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colMax.ToString()] as Arithmetic.Content).Value = analogSignal.Max * analogSignal.ScaleWithPS / 100d;
            }
        }
        /// <summary>
        /// Update Comtrade signal primary/secondary
        /// </summary>
        /// <param name="rowIndex">Comtrade signal index</param>
        public void UpdatePSValue(int rowIndex)
        {
            // The PS cell is parsed into PrimarySecondary by member name; an empty cell leaves the
            // signal's PS as it was but still refreshes min and max. A row with no reference
            // signal has its PS cell cleared instead.
            AnalogSignal analogSignal = this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] as AnalogSignal;
            if (analogSignal != null)
            {
                // ToString covers both the string that UpdateAnalogChannelSelection stores and the
                // PrimarySecondary value that LoadXml stores, since both give the member name;
                // DBNull gives an empty string and is skipped.
                if (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colPS.ToString()].ToString() != "")
                {
                    analogSignal.PS = (PrimarySecondary)Enum.Parse(typeof(PrimarySecondary), this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colPS.ToString()].ToString());
                }
                (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colMin.ToString()] as Arithmetic.Content).Value = analogSignal.Min * analogSignal.ScaleWithPS / 100d;
                (this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colMax.ToString()] as Arithmetic.Content).Value = analogSignal.Max * analogSignal.ScaleWithPS / 100d;
            }
            else
            {
                this.DTBLAnalogSignal.Rows[rowIndex][ComtradeDTBLAnalogColumnName.colPS.ToString()] = "";
            }
        }
        /// <summary>
        /// Update Comtrade all Signals primary/secondary
        /// </summary>
        /// <param name="fillPrimarySecondary">Comtrade primary and secondary source</param>
        public void SetPrimarySecondary(ComtradeFillPrimarySecondary fillPrimarySecondary)
        {
            // Fills the primary and secondary cells of the first Constants.ChannelCount rows, then
            // calls UpdatePrimaryValue and UpdateSecondaryValue so each referenced signal takes
            // the new values and its min and max are refreshed. The cells must be written first,
            // because those two methods read their values from the cells.
            for (int i = 0; i < Constants.ChannelCount; i++)
            {
                if (fillPrimarySecondary == ComtradeFillPrimarySecondary.FromDevice)
                {
                    // Rows 0 to 5 are the voltage rows built by InitializeDataTable, so they take
                    // the device's voltage nominal values and the other rows take its current
                    // nominal values.
                    if (i < 6)//voltage
                    {
                        (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).Value = this.XRioData.XRio.Rio.Device.NominalValues.VPrim;
                        (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).Value = this.XRioData.XRio.Rio.Device.NominalValues.VNom;
                    }
                    else//current
                    {
                        (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).Value = this.XRioData.XRio.Rio.Device.NominalValues.IPrim;
                        (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).Value = this.XRioData.XRio.Rio.Device.NominalValues.INom;
                    }
                }
                else
                {
                    // Otherwise the values come from PrimaryMain and SecondaryMain, which the
                    // parser set from CFG fields 10 and 11; rows without a reference signal keep
                    // their cells.
                    var analogSignal = this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] as AnalogSignal;
                    if (analogSignal != null)
                    {
                        (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).Value = analogSignal.PrimaryMain;
                        (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).Value = analogSignal.SecondaryMain;
                    }
                }
                this.UpdatePrimaryValue(i);
                this.UpdateSecondaryValue(i);
            }
        }
        /// <summary>
        /// Update Comtrade analog signal selection (could be used within or without rowIndex)
        /// </summary>
        /// <param name="rowIndex">Comtrade analog signal index</param>
        public void UpdateAnalogChannelSelection(int rowIndex = -1)
        {
            // With a row index, the channel just chosen on that row is taken away from every other
            // row with the same channel text (column 1 is colChannel), so that row alone keeps it.
            // The default -1 skips this step and only the refresh below runs.
            if (rowIndex != -1)
            {
                for (int indexDTBL = 0; indexDTBL < Constants.ChannelCount; indexDTBL++)
                {
                    if (indexDTBL != rowIndex && this.DTBLAnalogSignal.Rows[indexDTBL][1].ToString() == this.DTBLAnalogSignal.Rows[rowIndex][1].ToString())
                    {
                        this.DTBLAnalogSignal.Rows[indexDTBL][ComtradeDTBLAnalogColumnName.colChannel.ToString()] = "";
                        this.DTBLAnalogSignal.Rows[indexDTBL][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] = null;
                    }
                }//for (int indexDTBL = 0; indexDTBL < Constants.ChannelCount; indexDTBL++)
            }//if (rowIndex != -1)

            // Refreshes every row: a visible row whose channel text gives a signal from
            // Utilities.AnalogSignal gets scale, min, max, primary, secondary and PS from that
            // signal and becomes editable. Any other row is reset to an empty channel, read-only
            // text cells, empty PS and a DBNull reference.
            for (int i = 0; i < Constants.ChannelCount; i++)
            {
                AnalogSignal signal = Utilities.AnalogSignal(this, this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colChannel.ToString()].ToString());
                if ((bool)this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colVisible.ToString()] && signal != null)
                {
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).Value = signal.Scale;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).ReadOnly = false;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colMin.ToString()] as Arithmetic.Content).Value = signal.Min * signal.ScaleWithPS / 100d;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colMax.ToString()] as Arithmetic.Content).Value = signal.Max * signal.ScaleWithPS / 100d;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).Value = signal.Primary;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).ReadOnly = false;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).Value = signal.Secondary;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).ReadOnly = false;
                    // PS is stored as the enum member's name, which UpdatePSValue parses back.
                    this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colPS.ToString()] = (signal.PS).ToString();
                    this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] = signal;
                }
                else
                {
                    // Clearing the channel here also removes the assignment of a row that has been
                    // hidden, so hiding a row and then calling this method drops its signal.
                    this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colChannel.ToString()] = "";

                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colMin.ToString()] as Arithmetic.Content).TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colMax.ToString()] as Arithmetic.Content).TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
                    (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
                    this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colPS.ToString()] = "";
                    this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] = DBNull.Value;
                }
            }//for (int i = 0; i < Constants.ChannelCount; i++)
        }

        #endregion

        #region Import and Export Comtrade Data
        /// <summary>
        /// Import Comtrade data from CFG and DAT file
        /// </summary>
        /// <param name="path">CFG file path</param>
        /// <returns>Success or Failure</returns>
        public bool Import(string path)
        {
            // Expects the path without extension: ".cfg" and ".DAT" are appended. Both files are
            // read into fresh lists and checked before any member changes, so a missing file or a
            // failed check leaves the previous recording in place. Any exception ends in the
            // general message and a false result.
            try
            {
                string cfgPath = path + ".cfg";
                if (!File.Exists(cfgPath))
                {
                    MessageBox.Show("CFG File Not Found!");
                    return false;
                }

                string datPath = path + ".DAT";
                if (!File.Exists(datPath))
                {
                    MessageBox.Show("DAT File Not Found!");
                    return false;
                }

                // The character 0x1a is replaced by a space and NUL characters are removed from
                // CFG text, then each record is trimmed; empty lines were dropped first, so record
                // indexes count only non-empty lines.
                char specialCharacter1a = Convert.ToChar(0x1a);
                List<string> cfgRecords = new List<string>();
                // CFG text is read with Encoding.Default, the system's default code page.
                cfgRecords.AddRange(File.ReadAllLines(cfgPath, System.Text.Encoding.Default));
                cfgRecords.RemoveAll((s) => string.IsNullOrEmpty(s));
                for (int i = 0; i < cfgRecords.Count; i++)
                {
                    cfgRecords[i] = cfgRecords[i].Replace(specialCharacter1a, ' ')
                                               .Replace("\0", string.Empty)
                                               .Trim();
                }
                List<string> datRecords = new List<string>();
                // The file-type word is searched in the last four CFG records; with fewer than
                // four records the negative index throws and the outer catch reports failure. A
                // CFG naming neither BINARY nor ASCII leaves datRecords empty, and parsing then
                // fails in the data stage.
                if (cfgRecords[cfgRecords.Count - 1] == "BINARY" ||
                    cfgRecords[cfgRecords.Count - 2] == "BINARY" ||
                    cfgRecords[cfgRecords.Count - 3] == "BINARY" ||
                    cfgRecords[cfgRecords.Count - 4] == "BINARY")
                {
                    // Channel counts come from the second CFG record: "15,12A,3D" gives 12 analog
                    // and 3 digital channels after trimming the letters.
                    string[] temp = cfgRecords[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    int numberOfAnalogChannels = int.Parse(temp[1].Trim(new char[] { 'A' }));
                    int numberOfDigitalChennels = int.Parse(temp[2].Trim(new char[] { 'D' }));
                    byte[] datContent = File.ReadAllBytes(datPath);

                    // Each binary sample is two Int32 values, sample number and timestamp, then
                    // one Int16 per analog channel, then the digital channels packed sixteen to an
                    // Int16 word. For 12 analog and 3 digital channels that is 8 + 24 + 2 = 34
                    // bytes.
                    int numberOfSamplesInBytes16 = (int)Math.Ceiling(numberOfDigitalChennels / 16d);
                    int lengthOfSampleInBytes = 2 * 4 + numberOfAnalogChannels * 2 + numberOfSamplesInBytes16 * 2;

                    for (int j = 0; j < datContent.Length;)
                    {
                        // Stops when a whole sample no longer fits, so trailing partial bytes are
                        // ignored.
                        if (j + lengthOfSampleInBytes - 1 >= datContent.Length) break;
                        string temp1 = "";
                        // Values are decoded with BitConverter, so in the machine's byte order,
                        // and written as comma-separated text in the same field order as an ASCII
                        // DAT line, so the parser handles both file types alike.
                        temp1 += (BitConverter.ToInt32(datContent, j)).ToString() + ",";
                        j += 4;
                        temp1 += (BitConverter.ToInt32(datContent, j)).ToString() + ",";
                        j += 4;
                        for (int k = 0; k < numberOfAnalogChannels; k++)
                        {
                            temp1 += (BitConverter.ToInt16(datContent, j)).ToString() + ",";
                            j += 2;
                        }
                        for (int k = 0; k < numberOfSamplesInBytes16; k++)
                        {
                            int value16 = BitConverter.ToInt16(datContent, j);
                            j += 2;
                            // Word k holds channels 16k to 16k+15, channel l at bit l % 16;
                            // channel 17 is bit 1 of word 1. Unused high bits of the last word are
                            // not emitted.
                            for (int l = k * 16; l < (k * 16 + 16) && l < numberOfDigitalChennels; l++)
                            {
                                temp1 += ((value16 & ((int)Math.Pow(2, (l % 16)))) == 0 ? "0" : "1") + ",";
                            }
                        }
                        temp1.TrimEnd(new char[] { ',' });
                        datRecords.Add(temp1);
                    }
                }
                else if (cfgRecords[cfgRecords.Count - 1] == "ASCII" ||
                    cfgRecords[cfgRecords.Count - 2] == "ASCII" ||
                    cfgRecords[cfgRecords.Count - 3] == "ASCII" ||
                    cfgRecords[cfgRecords.Count - 4] == "ASCII")
                {
                    // ASCII DAT lines are taken as they are, read by ReadAllLines without the
                    // Encoding.Default used for the CFG.
                    datRecords.AddRange(File.ReadAllLines(datPath));
                }
                // Empty lines are removed both before and after trimming, so lines holding only
                // 0x1a characters or spaces are dropped too.
                datRecords.RemoveAll((s) => string.IsNullOrEmpty(s));
                for (int i = 0; i < datRecords.Count; i++)
                {
                    datRecords[i] = datRecords[i].Replace(specialCharacter1a, ' ').Trim();
                }
                datRecords.RemoveAll((s) => string.IsNullOrEmpty(s));
                // XmlConvert.VerifyXmlChars throws on characters XML cannot hold; GetXml later
                // places these records in CDATA, so a record that fails here is reported by its
                // index and the import stops before anything is changed.
                int index = 0;
                try
                {
                    for (index = 0; index < cfgRecords.Count; index++)
                    {
                        XmlConvert.VerifyXmlChars(cfgRecords[index]);
                    }
                }
                catch
                {
                    MessageBox.Show("Failed importing: Data " + (index) + " has problem");
                    return false;
                }
                try
                {
                    for (index = 0; index < datRecords.Count; index++)
                    {
                        XmlConvert.VerifyXmlChars(datRecords[index]);
                    }
                }
                catch
                {
                    MessageBox.Show("Failed importing: Data " + (index) + " has problem");
                    return false;
                }
                // Only from here on is the instance changed: old time, signals and records are
                // cleared and the new record lists take their place before parsing, so a parse
                // failure leaves the instance partly filled.
                this.Path = path;
                this.FileName = this.Path;
                this.T.Clear();
                this.AnalogSignals.Clear();
                this.DigitalSignals.Clear();
                this.CfgRecords.Clear();
                this.DatRecords.Clear();
                this.DatRecords = datRecords;
                this.CfgRecords = cfgRecords;
                // DoAfterLoadComtrade runs only after a successful parse, because it assigns the
                // parsed AnalogSignals to table rows.
                if (this.ReadDataFrom_cfg_dat_Records())
                {
                    this.DoAfterLoadComtrade();
                    return true;
                }
            }
            catch
            {
                MessageBox.Show("Error occured while importing transient data!");
            }
            return false;
        }
        /// <summary>
        /// Parses CfgRecords and DatRecords into identity fields, signals, MainFrequency, trigger
        /// time and the time base T, then derives SampleRate, UsedSampleRate and the
        /// StartTime/EndTime range. Signals are appended, not cleared, so callers must empty
        /// AnalogSignals and DigitalSignals first, as Import does. Each parse stage shows its own
        /// message and returns false on failure; with no CFG records only the final derivation
        /// runs.
        /// </summary>
        private bool ReadDataFrom_cfg_dat_Records()
        {
            if (this.CfgRecords.Count > 0)
            {
                string[] record;
                int firstRowContentsLength = 0;
                int numberOfAnalogChannels = 0;
                int numberOfDigitalChennels = 0;
                try
                {
                    // The first record is station name, device id and an optional revision year; a
                    // year that does not parse throws and fails this stage.
                    record = this.CfgRecords[0].Split(new char[] { ',' });
                    this.StationName.SText = record[0];
                    this.DeviceId.SText = record[1];
                    if (record.Length > 2)
                    {
                        this.RevisionYear.Value = double.Parse(record[2]);
                    }

                    // The second record holds the total channel count and the analog and digital
                    // counts with their last letter cut off, so "8,5A,3D" gives 8, 5 and 3.
                    // TryParse leaves 0 on bad text, which skips the matching channel loop.
                    record = this.CfgRecords[1].Split(new char[] { ',' });
                    int.TryParse(record[0], out firstRowContentsLength);
                    int.TryParse(record[1].Substring(0, record[1].Length - 1), out numberOfAnalogChannels);
                    int.TryParse(record[2].Substring(0, record[2].Length - 1), out numberOfDigitalChennels);
                }
                catch
                {
                    MessageBox.Show("Failed importing: Secound row of CFG file");
                    return false;
                }
                int index = 0;
                try
                {
                    // Analog channel records start at index 2, one per channel, in file order.
                    index = 2;
                    for (int i = 0; i < numberOfAnalogChannels; i++)
                    {
                        record = this.CfgRecords[index].Split(new char[] { ',' });

                        double prefixValue = 1;
                        // Unit text (field 4) selects Voltage or Current; kV and kA set
                        // prefixValue 1000 so A and B are scaled by 1000, and xin takes the
                        // device's IPrim or INom depending on field 12 being P, so an xin record
                        // needs field 12 or this stage fails. Units in the last branch and unknown
                        // units leave the format None.
                        string unit = record[4].Trim();
                        string mainUnit = unit;
                        unit = unit.ToLower();

                        FormatTypes format = FormatTypes.None;
                        if (unit == "v" || unit == "volts" || unit == "kv" || unit == "(kv)" || unit.Contains("voltage") || unit.Contains("(v)"))
                        {
                            format = FormatTypes.Voltage;
                            if (unit == "kv" || unit == "(kv)") prefixValue = 1000;
                        }
                        else if (unit == "xin" || unit == "in" || unit == "a" || unit == "amps" || unit == "ka" || unit == "(ka)" || unit.Contains("current") || unit.Contains("(a)"))
                        {
                            format = FormatTypes.Current;
                            if (unit == "ka" || unit == "(ka)") prefixValue = 1000;
                            if (unit == "xin")
                            {
                                if (String.Compare(record[12], "P", true) == 0)
                                    prefixValue = this.XRioData.XRio.Rio.Device.NominalValues.IPrim;
                                else
                                    prefixValue = this.XRioData.XRio.Rio.Device.NominalValues.INom;
                            }
                        }
                        else if (unit == "hz" || unit == "i/ino" || unit == "°" || unit == "degree" || unit == "one" || unit == "ohm" || unit == "var" || unit == "w")
                        {
                            unit = "Other";
                        }

                        double multpltierA = 1;
                        // A and B (fields 5 and 6) are multiplied by prefixValue only when they
                        // parse; skew is field 7.
                        if (double.TryParse(record[5], out multpltierA)) multpltierA *= prefixValue;
                        double multpltierB = 0;
                        if (double.TryParse(record[6], out multpltierB)) multpltierB *= prefixValue;
                        double skew = 0;
                        double.TryParse(record[7], out skew);
                        // When |A| is below 1e-7, ajam_zarib = 1e-7 / |A| lifts the stored A to
                        // magnitude 1e-7, and raw DAT values are later divided by the same factor,
                        // so value times A is unchanged. For A = 1e-9 the factor is 100: stored A
                        // becomes 1e-7 and a raw 5000 becomes 50. Otherwise the factor is 1.
                        double ajam_zarib = Math.Abs(multpltierA) < 0.0000001 ? 0.0000001 / Math.Abs(multpltierA) : 1;
                        var signal =
                            new AnalogSignal(this.XRioData, this.HardwareData, this.GlobalSetting)
                            {
                                Type = SignalType.Analog,
                                Channel = record[1],
                                ChannelPhase = record[2],
                                CCBM = record[3],
                                Unit = format,
                                MainUnit = mainUnit,
                                A = multpltierA * ajam_zarib,
                                B = multpltierB,
                                ZaribForFileThatContainLageCoeficientRenvaVio = ajam_zarib,
                                Skew = skew,
                            };
                        // Fields 8 to 12 are optional: min, max, primary, secondary and P/S.
                        // Primary, secondary and PS are also kept in the Main properties, which
                        // SetPrimarySecondary reads to restore the file's values. Min and max are
                        // overwritten once the data are read.
                        if (record.Length > 8) signal.Min = Convert.ToDouble(record[8]);
                        if (record.Length > 9) signal.Max = Convert.ToDouble(record[9]);
                        if (record.Length > 10)
                        {
                            signal.Primary = Convert.ToDouble(record[10]);
                            signal.PrimaryMain = Convert.ToDouble(record[10]);
                        }
                        if (record.Length > 11)
                        {
                            signal.Secondary = Convert.ToDouble(record[11]);
                            signal.SecondaryMain = Convert.ToDouble(record[11]);
                        }
                        if (record.Length > 12)
                        {
                            // Any text other than P, in either case, counts as secondary.
                            signal.PS = String.Compare(record[12], "P", true) == 0 ? PrimarySecondary.Primary : PrimarySecondary.Secondary;
                            signal.PSMain = String.Compare(record[12], "P", true) == 0 ? PrimarySecondary.Primary : PrimarySecondary.Secondary;
                        }
                        this.AnalogSignals.Add(signal);
                        index++;
                    }

                    // Table rows, LoadXml and binary outputs find signals by channel text, so
                    // names are made unique. On a clash every channel gets its phase and CCBM
                    // appended, so two "IL" channels with phases A and B become "IL_A" and "IL_B";
                    // if names still clash, every channel also gets "_" and its index.
                    bool ok = true;
                    for (int i = 0; i < this.AnalogSignals.Count - 1 && ok; i++)
                    {
                        for (int j = i + 1; j < this.AnalogSignals.Count && ok; j++)
                        {
                            if (this.AnalogSignals[i].Channel == this.AnalogSignals[j].Channel)
                            {
                                ok = false;
                            }
                        }
                    }
                    if (!ok)
                    {
                        for (int i = 0; i < this.AnalogSignals.Count; i++)
                        {
                            this.AnalogSignals[i].Channel = this.AnalogSignals[i].Channel + (this.AnalogSignals[i].ChannelPhase != "" ? "_" + this.AnalogSignals[i].ChannelPhase : "") + (this.AnalogSignals[i].CCBM != "" ? "_" + this.AnalogSignals[i].CCBM : "");
                        }
                        ok = true;
                        for (int i = 0; i < this.AnalogSignals.Count - 1; i++)
                        {
                            for (int j = i + 1; j < this.AnalogSignals.Count; j++)
                            {
                                if (this.AnalogSignals[i].Channel == this.AnalogSignals[j].Channel)
                                {
                                    ok = false;
                                }
                            }
                        }
                        if (!ok)
                        {
                            for (int i = 0; i < this.AnalogSignals.Count; i++)
                            {
                                this.AnalogSignals[i].Channel = this.AnalogSignals[i].Channel + "_" + i;
                            }
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("Failed importing: Analog " + (index - 2 + 1) + " has problem");
                    return false;
                }

                try
                {
                    // Digital channel records follow the analog ones; field 1 is the name and
                    // field 2, when present, sets InitialValue to 1 only for the exact text "1".
                    index = 2 + numberOfAnalogChannels;
                    for (int i = 0; i < numberOfDigitalChennels; i++)
                    {
                        record = this.CfgRecords[index].Split(new char[] { ',' });
                        DigitalSignal signal =
                            new DigitalSignal(this.XRioData, this.HardwareData, this.GlobalSetting, "")
                            {
                                Type = SignalType.Digital,
                                Channel = record[1]
                            };
                        if (record.Length >= 3)
                        {
                            signal.InitialValue = record[2] == "1" ? 1 : 0;
                        }
                        this.DigitalSignals.Add(signal);
                        index++;
                    }
                }
                catch
                {
                    MessageBox.Show("Failed importing: Digital " + (index - (2 + numberOfAnalogChannels) + 1) + " has problem");
                    return false;
                }

                // Records after the channel list are found by offsets from firstRowContentsLength
                // (TT): TT+2 line frequency, TT+3 NRATES, TT+4 first rate, then start time,
                // trigger time and, three records on, the time multiplier, each shifted by
                // NRATES-1. With 5 channels and NRATES 1 those indexes are 7, 8, 9, 10, 11 and 13.
                double frequency = 0;
                int NRATES = 0;
                double maxFrequency = 0;
                double timeFactor = 1;
                double.TryParse(this.CfgRecords[firstRowContentsLength + 2], out frequency);
                int.TryParse(this.CfgRecords[firstRowContentsLength + 3], out NRATES);
                // NRATES 0, which Export writes, is treated as one rate. With more than one rate
                // maxFrequency stays 0 and the rate is later taken from the first time step.
                if (NRATES == 0)
                {
                    NRATES = 1;
                }
                if (NRATES == 1)
                {
                    double.TryParse(this.CfgRecords[firstRowContentsLength + 4].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0], out maxFrequency);
                }
                this.SampleRate.Value = maxFrequency;
                // An absent or zero frequency falls back to the device's nominal frequency, with a
                // message naming the value used.
                if (frequency == 0)
                {
                    frequency = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
                    MessageBox.Show(string.Format("Frequency not found. Using {0} as default.", frequency));
                }
                this.MainFrequency.Value = frequency;

                // Start and trigger records are parsed as dates; TryParse leaves DateTime.MinValue
                // on failure, so two failed parses give a trigger time of 0.
                // TriggerTimeForSignalView is their difference in seconds, and the raw texts, with
                // commas turned into line breaks, are kept for the vertical lines.
                if (firstRowContentsLength + 6 + NRATES - 1 < this.CfgRecords.Count)
                {
                    DateTime dateTimeStart = new DateTime();
                    DateTime.TryParse(this.CfgRecords[firstRowContentsLength + 5 + NRATES - 1], out dateTimeStart);
                    this.StartForVerticalLine = this.CfgRecords[firstRowContentsLength + 5 + NRATES - 1].Replace(",", "\n");

                    DateTime dateTimeTrigger = new DateTime();
                    DateTime.TryParse(this.CfgRecords[firstRowContentsLength + 6 + NRATES - 1], out dateTimeTrigger);
                    this.TriggerForVerticalLine = this.CfgRecords[firstRowContentsLength + 6 + NRATES - 1].Replace(",", "\n");
                    this.TriggerTimeForSignalView = (dateTimeTrigger - dateTimeStart).TotalMilliseconds / 1000d;
                }

                // The time multiplier is read only if that record exists; absent, unparsable or 0
                // gives 1.
                if (firstRowContentsLength + 8 + NRATES - 1 < this.CfgRecords.Count)
                {
                    double.TryParse(this.CfgRecords[firstRowContentsLength + 8 + NRATES - 1], out timeFactor);
                }
                if (timeFactor == 0)
                {
                    timeFactor = 1;
                }
                int indexN = 0;
                int indexData = 0;
                try
                {
                    List<int> tempT = new List<int>();
                    List<List<int>> datValue = new List<List<int>>();

                    List<int> T = new List<int>();
                    List<List<int>> value = new List<List<int>>();
                    indexN = 0;
                    // Field 0 of each DAT row is the sample number and field 1 the timestamp; a
                    // timestamp of -1 is replaced by indexN * timeFactor * 1000000 / SampleRate,
                    // so row 3 at 1000 Hz gets 3000. Values start at field 2, analog channels
                    // first, then digital; a non-integer timestamp fails this stage.
                    for (; indexN < this.DatRecords.Count; indexN++)
                    {
                        string[] dat = this.DatRecords[indexN].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        int currentTime = Convert.ToInt32(dat[1]);
                        if (currentTime == -1)
                        {
                            tempT.Add((int)((timeFactor * 1000000) / this.SampleRate.Value * indexN));
                        }
                        else
                        {
                            tempT.Add((int)(timeFactor * currentTime));
                        }

                        List<int> lst = new List<int>();
                        for (indexData = 0; indexData < this.AnalogSignals.Count + this.DigitalSignals.Count; indexData++)
                        {
                            // Analog values whose ZaribForFileThatContainLageCoeficientRenvaVio
                            // factor is not 1 are parsed as doubles, divided by it and truncated
                            // to int; every other value must parse as an int.
                            if (indexData < this.AnalogSignals.Count && this.AnalogSignals[indexData].ZaribForFileThatContainLageCoeficientRenvaVio != 1)
                            {
                                lst.Add((int)(double.Parse(dat[indexData + 2]) / this.AnalogSignals[indexData].ZaribForFileThatContainLageCoeficientRenvaVio));
                            }
                            else
                            {
                                lst.Add(int.Parse(dat[indexData + 2]));
                            }
                        }
                        datValue.Add(lst);
                    }

                    // The samples count as evenly spaced unless some pair of consecutive intervals
                    // differs; the first mismatch sets change.
                    bool change = false;
                    indexN = 0;
                    for (; indexN < tempT.Count - 2; indexN++)
                    {
                        if (tempT[indexN + 2] - tempT[indexN + 1] != tempT[indexN + 1] - tempT[indexN])
                        {
                            change = true;
                            break;
                        }
                    }
                    // If the CFG gave no rate, it is taken from the first interval by integer
                    // division: 250 µs gives 4000. Fewer than two DAT rows makes the tempT[1]
                    // access throw, which fails the data stage.
                    if (this.SampleRate.Value == 0)
                    {
                        this.SampleRate.Value = (1000000 / (tempT[1] - tempT[0]));
                    }
                    // Uneven times are resampled onto a grid at the smallest interval, found over
                    // all intervals except the last; grid points are i * minDeltaT for i below
                    // tempT.Last() / minDeltaT. Each point takes the first original sample at or
                    // after it and is interpolated by Mathematics.Interpolation from the sample
                    // before; a point at or before the first sample copies row 0. Times 0, 100,
                    // 300 give the grid 0, 100, 200, with 200 interpolated between rows 1 and 2.
                    if (change)
                    {
                        int minDeltaT = 1000000;
                        for (int i = 0; i < tempT.Count - 2; i++)
                        {
                            if (minDeltaT > (tempT[i + 1] - tempT[i]))
                            {
                                minDeltaT = (tempT[i + 1] - tempT[i]);
                            }
                        }
                        int max_n = tempT.Last() / minDeltaT;
                        for (int i = 0; i < max_n; i++)
                        {
                            T.Add(i * minDeltaT);
                        }
                        for (indexN = 0; indexN < T.Count; indexN++)
                        {
                            int T1 = T[indexN];
                            int goalIndex = -1;
                            for (int i = 0; i < tempT.Count; i++)
                            {
                                if (T1 <= tempT[i])
                                {
                                    goalIndex = i;
                                    break;
                                }
                            }
                            List<int> lst = new List<int>();
                            if (goalIndex != -1)
                            {
                                for (indexData = 0; indexData < this.AnalogSignals.Count + this.DigitalSignals.Count; indexData++)
                                {
                                    if (goalIndex == 0)
                                    {
                                        lst.Add(datValue[0][indexData]);
                                    }
                                    else
                                    {
                                        lst.Add((int)Mathematics.Interpolation(tempT[goalIndex - 1], tempT[goalIndex], datValue[goalIndex - 1][indexData], datValue[goalIndex][indexData], T1));
                                    }
                                }
                            }
                            else
                            {
                                for (indexData = 0; indexData < this.AnalogSignals.Count + this.DigitalSignals.Count; indexData++)
                                {
                                    lst.Add(0);
                                }
                            }//if (goalIndex != -1)
                            value.Add(lst);
                        }//for (indexN = 0; indexN < T.Count; indexN++)
                    }
                    else
                    {
                        // Even times are kept unless the rate they imply is more than 1 Hz from
                        // SampleRate; then every time is rebuilt from SampleRate and timeFactor,
                        // so rows 500 µs apart with SampleRate 1000 become 0, 1000, 2000 µs and so
                        // on.
                        if (1000000d / (tempT[1] - tempT[0]) < this.SampleRate.Value - 1 ||
                            1000000d / (tempT[1] - tempT[0]) > this.SampleRate.Value + 1)
                        {
                            for (int i = 0; i < tempT.Count; i++)
                            {
                                tempT[i] = (int)((timeFactor * 1000000) / this.SampleRate.Value * i);
                            }
                        }
                        T = tempT;
                        value = datValue;
                    }
                    // The result goes into a fresh T and into each signal's own T and Value lists,
                    // presized to the sample count. Digital channel i reads column
                    // AnalogSignals.Count + i, because indexData keeps counting after the analog
                    // loop ends.
                    this.T = new List<int>(T.Count);
                    for (indexData = 0; indexData < this.AnalogSignals.Count; indexData++)
                    {
                        this.AnalogSignals[indexData].T = new List<int>(T.Count);
                        this.AnalogSignals[indexData].Value = new List<int>(T.Count);
                    }
                    for (int i = 0; i < this.DigitalSignals.Count; i++)
                    {
                        this.DigitalSignals[i].T = new List<int>(T.Count);
                        this.DigitalSignals[i].Value = new List<int>(T.Count);
                        indexData++;
                    }
                    for (indexN = 0; indexN < T.Count; indexN++)
                    {
                        this.T.Add(T[indexN]);
                        for (indexData = 0; indexData < this.AnalogSignals.Count; indexData++)
                        {
                            this.AnalogSignals[indexData].T.Add(T[indexN]);
                            this.AnalogSignals[indexData].Value.Add(value[indexN][indexData]);
                        }
                        for (int i = 0; i < this.DigitalSignals.Count; i++)
                        {
                            this.DigitalSignals[i].T.Add(T[indexN]);
                            this.DigitalSignals[i].Value.Add(value[indexN][indexData]);
                            indexData++;
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("Failed importing: Data " + index + " has problem");
                    return false;
                }
            }

            // Min and max are the physical extremes, raw value times A plus B; Math.Min and
            // Math.Max order them because a negative A swaps the ends. Raw -100 and 200 with A =
            // -2 and B = 0 give Min -400 and Max 200.
            for (int i = 0; i < this.AnalogSignals.Count; i++)
            {
                double minValue = this.AnalogSignals[i].Value.Min() * this.AnalogSignals[i].A + this.AnalogSignals[i].B;
                double maxValue = this.AnalogSignals[i].Value.Max() * this.AnalogSignals[i].A + this.AnalogSignals[i].B;
                this.AnalogSignals[i].Min = Math.Min(maxValue, minValue);
                this.AnalogSignals[i].Max = Math.Max(maxValue, minValue);
            }
            // SampleRate is finally taken from the first interval of the stored T by integer
            // division, replacing the CFG rate: 300 µs gives 3333. UsedSampleRate is then capped
            // at Constants.NominalComtradeSampleRate.
            if (this.T.Count >= 2)
            {
                this.SampleRate.Value = (1000000 / (this.T[1] - this.T[0]));
            }
            else
            {
                this.SampleRate.Value = 0;
            }
            this.UsedSampleRate.Value = Math.Min(Constants.NominalComtradeSampleRate, this.SampleRate.Value);
            this.StartTime.Value = 0;
            // StartTime and EndTime maxima become the recording length in seconds, so a last time
            // of 2500000 µs gives 2.5, and EndTime starts at that end.
            if (this.T.Count >= 2)
            {
                (this.EndTime.Max) = this.T.Last() / (double)(1000000);
                (this.StartTime.Max) = this.T.Last() / (double)(1000000);
                this.EndTime.Value = this.T.Last() / (double)(1000000);
                this.StartTime.Value = 0;
            }
            return true;
        }
        /// <summary>
        /// Resets the channel, read-only state and reference of each row and clears every binary
        /// output's Transient, then auto-fills rows: voltage signals in file order go to the rows
        /// from 0, current signals to the rows from Constants.AnalogVoltageOutputCount.
        /// UpdateAnalogChannelSelection then fills scale, min, max and editability for the assigned
        /// rows.
        /// </summary>
        private void DoAfterLoadComtrade()
        {
            for (int i = 0; i < Constants.ChannelCount; i++)
            {
                this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colChannel.ToString()] = "";
                (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).ReadOnly = true;
                (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;

                (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colMin.ToString()] as Arithmetic.Content).TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
                (this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colMax.ToString()] as Arithmetic.Content).TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;

                this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] = null;
            }
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                this.BinOutConfig.BinaryOutputContacts[i].Transient = "";
            }
            // Both lists start with an empty entry, so signal i sits at i + 1 and the bound
            // Min(count + 1, list length) - 1 equals the smaller of the output count and the
            // number of matching signals: 4 voltage signals with an output count of 3 give three
            // passes. Signals whose Unit is neither Voltage nor Current are not auto-assigned
            // here.
            List<string> AutoSel_Current = new List<string>();
            List<string> AutoSel_Voltage = new List<string>();
            AutoSel_Current.Add("");
            AutoSel_Voltage.Add("");
            AutoSel_Voltage.AddRange(this.AnalogSignals.Where((signal) => signal.Unit == FormatTypes.Voltage).Select((signal) => signal.Channel));
            AutoSel_Current.AddRange(this.AnalogSignals.Where((signal) => signal.Unit == FormatTypes.Current).Select((signal) => signal.Channel));
            int index = 0;
            // index advances only when a row is filled. A channel name containing "Actual" is
            // skipped and the next signal tries the same row; a row that is not visible is never
            // filled, so once index reaches it no later voltage signal is placed.
            for (int i = 0; i < Math.Min(Constants.AnalogVoltageOutputCount + 1, AutoSel_Voltage.Count) - 1; i++)
            {
                if ((bool)this.DTBLAnalogSignal.Rows[index][ComtradeDTBLAnalogColumnName.colVisible.ToString()])
                {
                    var analogSignal = Utilities.AnalogSignal(this, AutoSel_Voltage[i + 1]);
                    if (!analogSignal.Channel.Contains("Actual"))
                    {
                        this.DTBLAnalogSignal.Rows[index][ComtradeDTBLAnalogColumnName.colChannel.ToString()] = analogSignal.Channel;
                        (this.DTBLAnalogSignal.Rows[index][ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).Value = analogSignal.Primary;
                        (this.DTBLAnalogSignal.Rows[index][ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).Value = analogSignal.Secondary;
                        this.DTBLAnalogSignal.Rows[index][ComtradeDTBLAnalogColumnName.colPS.ToString()] = (analogSignal.PS).ToString();
                        this.DTBLAnalogSignal.Rows[index][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] = analogSignal;
                        index++;
                    }
                }
            }//for (int i = 0; i < Math.Min(Constants.AnalogVoltageOutputCount + 1, AutoSel_Voltage.Count) - 1; i++)
            index = 0;
            // Current rows sit after the voltage rows, offset by
            // Constants.AnalogVoltageOutputCount, and follow the same index and visibility rules.
            for (int i = 0; i < Math.Min(Constants.AnalogCurrentOutputCount + 1, AutoSel_Current.Count) - 1; i++)
            {
                if ((bool)this.DTBLAnalogSignal.Rows[index + Constants.AnalogVoltageOutputCount][ComtradeDTBLAnalogColumnName.colVisible.ToString()])
                {
                    var analogSignal = Utilities.AnalogSignal(this, AutoSel_Current[i + 1]);
                    if (!analogSignal.Channel.Contains("Actual"))
                    {
                        this.DTBLAnalogSignal.Rows[index + Constants.AnalogVoltageOutputCount][ComtradeDTBLAnalogColumnName.colChannel.ToString()] = analogSignal.Channel;
                        (this.DTBLAnalogSignal.Rows[index + Constants.AnalogVoltageOutputCount][ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).Value = analogSignal.Primary;
                        (this.DTBLAnalogSignal.Rows[index + Constants.AnalogVoltageOutputCount][ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).Value = analogSignal.Secondary;
                        this.DTBLAnalogSignal.Rows[index + Constants.AnalogVoltageOutputCount][ComtradeDTBLAnalogColumnName.colPS.ToString()] = (analogSignal.PS).ToString();
                        this.DTBLAnalogSignal.Rows[index + Constants.AnalogVoltageOutputCount][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] = analogSignal;
                        index++;
                    }
                }
            }//for (int i = 0; i < Math.Min(Constants.AnalogCurrentOutputCount + 1, AutoSel_Current.Count) - 1; i++)
            this.UpdateAnalogChannelSelection();
        }
        /// <summary>
        /// Writes the recording as an ASCII CFG/DAT pair; the DAT path is the CFG path with ".cfg"
        /// replaced by ".DAT". CfgRecords and DatRecords are rebuilt in the record order
        /// ReadDataFrom_cfg_dat_Records reads, with raw integer sample values and T in microseconds
        /// written unchanged.
        /// </summary>
        public void Export(string cfgPath)
        {
            string datPath = cfgPath.Replace(".cfg", ".DAT");
            this.DatRecords.Clear();
            this.CfgRecords.Clear();
            this.CfgRecords.Add(string.Format("{0},{1},{2}", this.StationName, this.DeviceId, this.RevisionYear));
            // The analog and digital counts carry the A and D suffixes that import cuts off.
            this.CfgRecords.Add(string.Format("{0:##},{1:##}A,{2:##}D", this.TotalNumberOfChannels, this.AnalogSignals.Count, this.DigitalSignals.Count));
            for (int i = 0; i < this.AnalogSignals.Count; i++)
            {
                // Fields follow the import order: index, name, phase, CCBM, unit letter, A, B,
                // skew, min, max, primary, secondary, P or S. "V" and "A" map back to Voltage and
                // Current on import; a PS whose enum value is 0 is written as P.
                this.CfgRecords.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12}", (i + 1), this.AnalogSignals[i].Channel, this.AnalogSignals[i].ChannelPhase, this.AnalogSignals[i].CCBM, this.AnalogSignals[i].Unit == FormatTypes.Voltage ? "V" : (this.AnalogSignals[i].Unit == FormatTypes.Current ? "A" : "Other"), this.AnalogSignals[i].A, this.AnalogSignals[i].B, this.AnalogSignals[i].Skew, this.AnalogSignals[i].Min, this.AnalogSignals[i].Max, this.AnalogSignals[i].Primary, this.AnalogSignals[i].Secondary, AnalogSignals[i].PS == 0 ? "P" : "S"));
            }
            for (int i = 0; i < this.DigitalSignals.Count; i++)
            {
                this.CfgRecords.Add(string.Format("{0},{1},,,{2}", (i + 1), this.DigitalSignals[i].Channel, this.DigitalSignals[i].InitialValue));
            }
            // LineFrequency is written as the frequency record, then "0" as NRATES, which import
            // treats as one rate, then "UsedSampleRate,sample count" as that rate record. Start
            // and trigger are both the current local time with spaces turned into commas, and no
            // time multiplier record follows the file type, so import uses a factor of 1.
            this.CfgRecords.Add(this.LineFrequency.Value.ToString());
            this.CfgRecords.Add("0");
            this.CfgRecords.Add(this.UsedSampleRate.Value.ToString() + "," + this.T.Count.ToString());
            this.CfgRecords.Add(DateTime.Now.ToString().Replace(' ', ','));
            this.CfgRecords.Add(DateTime.Now.ToString().Replace(' ', ','));
            this.CfgRecords.Add("ASCII");
            string datTemp;
            // Each DAT line is the 1-based sample number, the time from T, then each analog and
            // each digital value at that index, so every signal's Value needs at least T.Count
            // entries.
            for (int j = 0; j < this.T.Count; j++)
            {
                datTemp = (j + 1).ToString() + "," + this.T[j].ToString();
                for (int i = 0; i < this.AnalogSignals.Count; i++)
                {
                    datTemp = (datTemp + ("," + this.AnalogSignals[i].Value[j].ToString()));
                }
                for (int i = 0; i < this.DigitalSignals.Count; i++)
                {
                    datTemp = (datTemp + ("," + this.DigitalSignals[i].Value[j].ToString()));
                }

                this.DatRecords.Add(datTemp);
            }
            // WriteAllLines creates or overwrites both files.
            File.WriteAllLines(cfgPath, this.CfgRecords);
            File.WriteAllLines(datPath, this.DatRecords);
        }
        #endregion

        #region Difrent type of Comtrade
        /// <summary>
        /// Create a sparse Comtrade
        /// </summary>
        /// <param name="sampleRate">Sample rate for sparse Comtrade</param>
        /// <returns>Sparse Comtrade</returns>
        public Comtrade GetSparseComtrade(double sampleRate)
        {
            // Resamples a clone: its records and samples are emptied, a grid from 0 in steps of
            // 1000000 / sampleRate µs is built, and every signal is refilled from this instance's
            // samples. For a last time of 1000 µs and sampleRate 4000 the grid is 0, 250, 500,
            // 750, and 1000 is appended because the grid stops below the last time.
            Comtrade sparsComtrade = this.Clone() as Comtrade;
            sparsComtrade.CfgRecords.Clear();
            sparsComtrade.DatRecords.Clear();
            sparsComtrade.T.Clear();
            foreach (var signal in sparsComtrade.AnalogSignals)
            {
                signal.Value.Clear();
                signal.PPL.Clear();
                signal.T.Clear();
            }
            foreach (var signal in sparsComtrade.DigitalSignals)
            {
                signal.Value.Clear();
                signal.PPL.Clear();
                signal.T.Clear();
            }
            // An empty T leaves the grid empty, so the clone ends with no samples.
            if (this.T.Count > 0)
            {
                // time is a double, so a fractional step accumulates without rounding; each grid
                // point is truncated to int when stored.
                for (double time = 0; time < T.Last(); time += 1000000 / sampleRate)
                {
                    sparsComtrade.T.Add((int)time);
                }
                if (sparsComtrade.T.Last() != this.T.Last())
                {
                    sparsComtrade.T.Add(this.T.Last());
                }
            }

            // j only moves forward because the grid ascends; it stops at the first original time
            // at or after the grid time. An exact match copies the sample, otherwise
            // Mathematics.Interpolation between j-1 and j is truncated to int, digital values
            // included, so a 0-to-1 step reads 0 until the grid reaches the sample holding 1.
            int j = 0;
            for (int i = 0; i < sparsComtrade.T.Count; i++)
            {
                while (sparsComtrade.T[i] > this.T[j])
                {
                    j++;
                }
                for (int k = 0; k < this.AnalogSignals.Count; k++)
                {
                    if (this.T[j] == sparsComtrade.T[i])
                    {
                        sparsComtrade.AnalogSignals[k].Value.Add(this.AnalogSignals[k].Value[j]);
                    }
                    else
                    {
                        double value = Mathematics.Interpolation(this.T[j - 1], this.T[j], this.AnalogSignals[k].Value[j - 1], this.AnalogSignals[k].Value[j], sparsComtrade.T[i]);
                        sparsComtrade.AnalogSignals[k].Value.Add((int)value);
                    }

                }//for (int k = 0; k < this.AnalogSignals.Count; k++)
                for (int k = 0; k < this.DigitalSignals.Count; k++)
                {
                    if (this.T[j] == sparsComtrade.T[i])
                    {
                        sparsComtrade.DigitalSignals[k].Value.Add(this.DigitalSignals[k].Value[j]);
                    }
                    else
                    {
                        sparsComtrade.DigitalSignals[k].Value.Add((int)Mathematics.Interpolation(this.T[j - 1], this.T[j], this.DigitalSignals[k].Value[j - 1], this.DigitalSignals[k].Value[j], sparsComtrade.T[i]));
                    }

                }//for (int k = 0; k < this.DigitalSignals.Count; k++)
            }//for (int i = 0; i < sparsComtrade.T.Count; i++)

            // Every signal's T is rebuilt from the grid, so its T and Value lists have the same
            // length.
            for (int i = 0; i < sparsComtrade.AnalogSignals.Count; i++)
            {
                sparsComtrade.AnalogSignals[i].T = new List<int>(sparsComtrade.T.Count);
                sparsComtrade.AnalogSignals[i].T.AddRange(sparsComtrade.T);
            }
            for (int i = 0; i < sparsComtrade.DigitalSignals.Count; i++)
            {
                sparsComtrade.DigitalSignals[i].T = new List<int>(sparsComtrade.T.Count);
                sparsComtrade.DigitalSignals[i].T.AddRange(sparsComtrade.T);
            }
            // Reference cells of the clone are set from the channel text in this instance's rows,
            // looked up through Utilities.AnalogSignal on the clone; binary output references are
            // found by their Transient channel name among the clone's digital signals.
            for (int i = 0; i < Constants.ChannelCount; i++)
            {
                sparsComtrade.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] = Utilities.AnalogSignal(sparsComtrade, this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colChannel.ToString()].ToString());
            }
            for (int i = 0; i < Constants.BinaryOutputCount; ++i)
            {
                sparsComtrade.BinOutConfig.BinaryOutputContacts[i].ReferenceSignal =
                    sparsComtrade.DigitalSignals.Find((s) => s.Channel == sparsComtrade.BinOutConfig.BinaryOutputContacts[i].Transient);
            }
            return sparsComtrade;
        }
        #endregion

        #region Clone / Copy
        /// <summary>
        /// Returns a deep copy made by the copy constructor.
        /// </summary>
        public object Clone()
        {
            return new Comtrade(this);
        }
        /// <summary>
        /// Copy from other Comtrade
        /// </summary>
        /// <param name="other">source</param>
        public void Copy(Comtrade other)
        {
            // Copies other into this existing instance. Signals are new objects bound to this
            // instance's XRioData, HardwareData and GlobalSetting and filled by their own Copy;
            // table Content cells are kept and Copy is called on them rather than cloning new ones
            // as the copy constructor does.
            this.CfgRecords.Clear();
            for (int i = 0; i < other.CfgRecords.Count; i++)
            {
                this.CfgRecords.Add(other.CfgRecords[i]);
            }

            this.DatRecords.Clear();
            for (int i = 0; i < other.DatRecords.Count; i++)
            {
                this.DatRecords.Add(other.DatRecords[i]);
            }

            this.AnalogSignals.Clear();
            for (int i = 0; i < other.AnalogSignals.Count; i++)
            {
                var signal = new AnalogSignal(this.XRioData, this.HardwareData, this.GlobalSetting);
                signal.Copy(other.AnalogSignals[i]);
                this.AnalogSignals.Add(signal);
            }
            this.DigitalSignals.Clear();
            for (int i = 0; i < other.DigitalSignals.Count; i++)
            {
                var signal = new DigitalSignal(this.XRioData, this.HardwareData, this.GlobalSetting, "");
                signal.Copy(other.DigitalSignals[i]);
                this.DigitalSignals.Add(signal);
            }
            this.SampleRate.Copy(other.SampleRate);
            this.MainFrequency.Copy(other.MainFrequency);
            this.StationName.Copy(other.StationName);
            this.DeviceId.Copy(other.DeviceId);
            this.RevisionYear.Copy(other.RevisionYear);
            this.LineFrequency.Copy(other.LineFrequency);
            this.FileName = other.FileName;
            this.UsedSampleRate.Copy(other.UsedSampleRate);
            this.StartTime.Copy(other.StartTime);
            this.EndTime.Copy(other.EndTime);
            this.MaxSampleRate.Copy(other.MaxSampleRate);
            this.TriggerTimeForSignalView = other.TriggerTimeForSignalView;
            this.TriggerForVerticalLine = other.TriggerForVerticalLine;
            this.StartForVerticalLine = other.StartForVerticalLine;
            this.T.Clear();
            for (int i = 0; i < other.T.Count; i++)
            {
                this.T.Add(other.T[i]);
            }

            // Same column handling as the copy constructor; the reference column again requires
            // each referenced signal to be in other.AnalogSignals, whose index picks the new
            // signal at the same position.
            for (int i = 0; i < this.DTBLAnalogSignal.Columns.Count; i++)
            {
                switch (i)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        {
                            for (int j = 0; j < this.DTBLAnalogSignal.Rows.Count; j++)
                            {
                                (this.DTBLAnalogSignal.Rows[j][i] as Arithmetic.Content).Copy(other.DTBLAnalogSignal.Rows[j][i] as Arithmetic.Content);
                            }
                            break;
                        }
                    case 10:
                        {
                            for (int j = 0; j < this.DTBLAnalogSignal.Rows.Count; j++)
                            {
                                if (!(other.DTBLAnalogSignal.Rows[j][i] is AnalogSignal))
                                {
                                    this.DTBLAnalogSignal.Rows[j][i] = null;
                                }
                                else
                                {
                                    int index = other.AnalogSignals.IndexOf(other.DTBLAnalogSignal.Rows[j][i] as AnalogSignal);
                                    this.DTBLAnalogSignal.Rows[j][i] = this.AnalogSignals[index];
                                }
                            }
                            break;
                        }
                    default:
                        {
                            for (int j = 0; j < this.DTBLAnalogSignal.Rows.Count; j++)
                            {
                                this.DTBLAnalogSignal.Rows[j][i] = other.DTBLAnalogSignal.Rows[j][i];
                            }
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Re-applies hardware settings: row visibility comes from AnalogeRowVisibility, and every
        /// binary output takes its label from BinaryOutputConfig, whose ContactDataList needs at
        /// least Constants.BinaryOutputCount entries. Transient assignments are saved per old
        /// display name and re-attached to whichever contacts now carry that name, so if label X
        /// moves from output 0 to output 3 its transient follows it; names that no longer exist
        /// lose their assignment.
        /// </summary>
        internal void UpdateHardwareChange()
        {
            List<bool> analogSignalVisibility = this.HardwareData.AnalogeRowVisibility;
            List<bool> digitalSignalVisibility = this.HardwareData.DigitalRowVisibility;
            for (int i = 0; i < Constants.ChannelCount; i++)
            {
                this.DTBLAnalogSignal.Rows[i][ComtradeDTBLAnalogColumnName.colVisible.ToString()] = analogSignalVisibility[i];
            }
            List<string> displayName = new List<string>();
            List<string> transient = new List<string>();
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                displayName.Add(this.BinOutConfig.BinaryOutputContacts[i].DisplayName);
                transient.Add(this.BinOutConfig.BinaryOutputContacts[i].Transient);
            }
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                this.BinOutConfig.BinaryOutputContacts[i].DisplayName = this.HardwareData.BinaryOutputConfig.ContactDataList[i].Label;
                this.BinOutConfig.BinaryOutputContacts[i].Transient = "";
            }
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                if (transient[i] != "")
                {
                    for (int j = 0; j < Constants.BinaryOutputCount; j++)
                    {
                        if (displayName[i] == this.BinOutConfig.BinaryOutputContacts[j].DisplayName)
                        {
                            this.BinOutConfig.BinaryOutputContacts[j].Transient = transient[i];
                        }
                    }//for (int j = 0; j < Constants.BinaryOutputCount; j++)
                }//if (transient[i] != "")
            }//for (int i = 0; i < Constants.BinaryOutputCount; i++)
        }
        #endregion

        #region Other Public operation
        /// <summary>
        /// Get signals with common unit in Comtrade file
        /// </summary>
        /// <returns>UnitInComtradeFile List</returns>
        public List<UnitInComtradeFile> GetUnitInComtradeFile()
        {
            // Groups analog signal indexes by unit label: Voltage as "V", Current as "A", anything
            // else by its MainUnit text. Groups appear in order of first occurrence, so units V,
            // V, Hz give V with Count 2 and Signals 0 and 1, then Hz with Count 1 and Signal 2.
            List<UnitInComtradeFile> lst = new List<UnitInComtradeFile>();
            for (int i = 0; i < this.AnalogSignals.Count; i++)
            {
                if (this.AnalogSignals[i].Unit == FormatTypes.Voltage)
                    this.VerifyUnitInComtradeFile(lst, i, "V");
                else if (this.AnalogSignals[i].Unit == FormatTypes.Current)
                    this.VerifyUnitInComtradeFile(lst, i, "A");
                else
                    this.VerifyUnitInComtradeFile(lst, i, this.AnalogSignals[i].MainUnit);
            }
            return lst;
        }
        private void VerifyUnitInComtradeFile(List<UnitInComtradeFile> lst, int signalIndex, string unit)
        {
            // Finds the group by exact, case-sensitive unit text and creates it with Count 0 if
            // absent, then counts the signal and records its index, so for lists built here Count
            // equals Signals.Count.
            UnitInComtradeFile u = lst.FirstOrDefault((r) => r.Unit == unit);
            if (u == null)
            {
                u = new UnitInComtradeFile()
                {
                    Unit = unit,
                    Count = 0
                };
                lst.Add(u);
            }
            u.Count++;
            u.Signals.Add(signalIndex);
        }
        /// <summary>
        /// Unit in Comtrade file
        /// </summary>
        public class UnitInComtradeFile
        {
            /// <summary>
            /// Comtrade unit (type) name
            /// </summary>
            public string Unit { get; set; }
            /// <summary>
            /// Comtrade signals number that has this type
            /// </summary>
            public int Count { get; set; }
            /// <summary>
            /// Comtrade signal index list
            /// </summary>
            public List<int> Signals { get; set; }
            /// <summary>
            /// Creat new instance of UnitInComtradeFile class
            /// </summary>
            public UnitInComtradeFile()
            {
                // Signals starts as an empty list so VerifyUnitInComtradeFile can add to it
                // straight away.
                this.Unit = "";
                this.Count = 0;
                this.Signals = new List<int>();
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Clears only the table rows; any exception, such as one from a null table, is swallowed
        /// so Dispose does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.DTBLAnalogSignal.Rows.Clear();
            }
            catch
            {
            }
        }
        #endregion

        #region XML
        /// <summary>
        /// Serialises the raw CFG and DAT records, the three time Contents, FileName and six cells
        /// of each table row. Records are stored '@'-terminated inside CDATA, which LoadXml splits
        /// on '@' to get them back.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("Comtrade"));
            string meg = Utilities.Sum<string>(this.CfgRecords, (r) => r + "@");
            element.Add(new XElement(XName.Get("CfgRecords"), new XCData(meg)));
            // DAT text is built in one char array sized first: each record's length plus one for
            // its '@'. Records "1,0,5" and "2,1000,6" need 6 + 9 = 15 chars and give
            // "1,0,5@2,1000,6@".
            int index = 0;
            for (int i = 0; i < this.DatRecords.Count; i++)
            {
                index += this.DatRecords[i].Length + 1;
            }
            char[] chars = new char[index];
            index = 0;
            for (int i = 0; i < this.DatRecords.Count; i++)
            {
                for (int j = 0; j < this.DatRecords[i].Length; j++)
                {
                    chars[index] = this.DatRecords[i][j];
                    index++;
                }
                chars[index++] = '@';
            }
            meg = new string(chars);
            element.Add(new XElement(XName.Get("DatRecords"), new XCData(meg)));
            // Each time Content is nested through its own GetXml, which LoadXml reads back through
            // FirstNode.
            element.Add(new XElement(XName.Get("UsedSampleRate"), this.UsedSampleRate.GetXml(false)));
            element.Add(new XElement(XName.Get("StartTime"), this.StartTime.GetXml(false)));
            element.Add(new XElement(XName.Get("EndTime"), this.EndTime.GetXml(false)));
            element.Add(new XElement(XName.Get("FileName"), this.FileName));
            XElement analogSignalTable = new XElement(XName.Get("DTBLAnalogSignal"));
            // Only channel, scale, primary, secondary, PS and visibility are written; the signal
            // name, min, max, color and reference cells come from the loading instance's table and
            // from the Update calls LoadXml makes per row.
            foreach (DataRow row in this.DTBLAnalogSignal.Rows)
            {
                analogSignalTable.Add(new XElement(XName.Get("row"),
                    new XElement(XName.Get(ComtradeDTBLAnalogColumnName.colChannel.ToString()), row[ComtradeDTBLAnalogColumnName.colChannel.ToString()].ToString()),
                    new XElement(XName.Get(ComtradeDTBLAnalogColumnName.colScale.ToString()), (row[ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).GetXml(false)),
                    new XElement(XName.Get(ComtradeDTBLAnalogColumnName.colPrimary.ToString()), (row[ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).GetXml(false)),
                    new XElement(XName.Get(ComtradeDTBLAnalogColumnName.colSecondary.ToString()), (row[ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).GetXml(false)),
                    new XElement(XName.Get(ComtradeDTBLAnalogColumnName.colPS.ToString()), row[ComtradeDTBLAnalogColumnName.colPS.ToString()].ToString()),
                    new XElement(XName.Get(ComtradeDTBLAnalogColumnName.colVisible.ToString()), row[ComtradeDTBLAnalogColumnName.colVisible.ToString()].ToString())));
            }
            element.Add(analogSignalTable);
            return element;
        }
        /// <summary>
        /// Restores from GetXml output. Child order matters: CfgRecords must come before
        /// DatRecords, which runs the parser, and DatRecords before DTBLAnalogSignal, whose rows
        /// link to parsed signals by channel name; GetXml writes them in that order. Unknown
        /// elements add warnings. Any exception, including a null xElement or a non-element child
        /// failing the XElement cast, adds one Invalid element warning and stops, with everything
        /// already applied kept.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string name = "Comtrade";
            try
            {
                // The string converts to an XName without namespace, so only an unqualified
                // Comtrade element matches.
                if (xElement.Name == name)
                {
                    for (XElement tempElement = (XElement)xElement.FirstNode; tempElement != null; tempElement = (XElement)tempElement.NextNode)
                    {
                        switch (tempElement.Name.LocalName)
                        {
                            case "FillPrimarySecondary":
                                // continue moves to the next sibling, because the for statement's
                                // step still runs.
                                continue;
                            case "CfgRecords":
                                {
                                    this.CfgRecords.Clear();
                                    // Splitting on '@' with RemoveEmptyEntries gives back the
                                    // records GetXml joined, so records must not contain '@'.
                                    var lst = tempElement.Value.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                    for (int i = 0; i < lst.Count; i++)
                                    {
                                        this.CfgRecords.Add(lst[i]);
                                    }
                                    break;
                                }
                            case "DatRecords":
                                {
                                    this.DatRecords.Clear();
                                    var lst = tempElement.Value.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                    for (int i = 0; i < lst.Count; i++)
                                    {
                                        this.DatRecords.Add(lst[i]);
                                    }
                                    // Parsing runs as soon as the DAT text is present and appends
                                    // signals to AnalogSignals and DigitalSignals, so LoadXml
                                    // expects an instance whose signal lists are still empty.
                                    this.ReadDataFrom_cfg_dat_Records();
                                    break;
                                }
                            case "UsedSampleRate":
                                {
                                    this.UsedSampleRate.LoadXml(tempElement.FirstNode as XElement);
                                    break;
                                }
                            case "StartTime":
                                {
                                    this.StartTime.LoadXml(tempElement.FirstNode as XElement);
                                    break;
                                }
                            case "EndTime":
                                {
                                    this.EndTime.LoadXml(tempElement.FirstNode as XElement);
                                    break;
                                }
                            case "FileName":
                                {
                                    // Only FileName is restored; Path is not set by LoadXml.
                                    this.FileName = tempElement.Value;
                                    break;
                                }
                            case "DTBLAnalogSignal":
                                {
                                    // XML row i fills table row i, so the XML may hold at most as
                                    // many rows as the table.
                                    var lst = tempElement.Elements(XName.Get("row")).ToList();

                                    for (int i = 0; i < lst.Count; i++)
                                    {
                                        XElement analogSignalElement = lst[i];
                                        var row = this.DTBLAnalogSignal.Rows[i];

                                        for (XElement element = (XElement)analogSignalElement.FirstNode; element != null; element = (XElement)element.NextNode)
                                        {
                                            // Every child name must parse as a
                                            // ComtradeDTBLAnalogColumnName; a name outside the
                                            // enum throws and ends the whole load in the catch
                                            // below, so the default warning is reached only by
                                            // enum members not listed.
                                            var columnName = (ComtradeDTBLAnalogColumnName)Enum.Parse(typeof(ComtradeDTBLAnalogColumnName), element.Name.LocalName);
                                            switch (columnName)
                                            {
                                                case ComtradeDTBLAnalogColumnName.colSignal:
                                                case ComtradeDTBLAnalogColumnName.colMin:
                                                case ComtradeDTBLAnalogColumnName.colMax:
                                                case ComtradeDTBLAnalogColumnName.colColor:
                                                case ComtradeDTBLAnalogColumnName.colReferenceSignal:
                                                    {
                                                        break;
                                                    }
                                                case ComtradeDTBLAnalogColumnName.colChannel:
                                                    {
                                                        row[ComtradeDTBLAnalogColumnName.colChannel.ToString()] = element.Value;
                                                        break;
                                                    }
                                                case ComtradeDTBLAnalogColumnName.colScale:
                                                    {
                                                        // A nested element is a full Content written by
                                                        // GetXml and replaces the cell with a new, editable
                                                        // Content that keeps the old back color; plain text
                                                        // is parsed as a double into the existing cell.
                                                        if (element.FirstNode is XElement)
                                                        {
                                                            Arithmetic.Content content = new Arithmetic.Content(this.GlobalSetting, FormatTypes.Percent_ForComtradeSignalScale, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin) { DefaultBackColor = (row[ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).DefaultBackColor };
                                                            content.LoadXml(element.FirstNode as XElement);
                                                            row[ComtradeDTBLAnalogColumnName.colScale.ToString()] = content;
                                                        }
                                                        else
                                                        {
                                                            (row[ComtradeDTBLAnalogColumnName.colScale.ToString()] as QuareLia.Arithmetic.Content).Value = double.Parse(element.Value);
                                                        }
                                                        break;
                                                    }
                                                case ComtradeDTBLAnalogColumnName.colPrimary:
                                                    {
                                                        if (element.FirstNode is XElement)
                                                        {
                                                            // The new Content takes the format of the row's min
                                                            // cell, Voltage or Current as InitializeDataTable
                                                            // set it, so primary and secondary keep that row's
                                                            // unit.
                                                            var formatType = (row[ComtradeDTBLAnalogColumnName.colMin.ToString()] as Arithmetic.Content).FormatType;
                                                            Arithmetic.Content content = new Arithmetic.Content(this.GlobalSetting, formatType, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin) { DefaultBackColor = (row[ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).DefaultBackColor };
                                                            content.LoadXml(element.FirstNode as XElement);
                                                            row[ComtradeDTBLAnalogColumnName.colPrimary.ToString()] = content;
                                                        }
                                                        else
                                                        {
                                                            (row[ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).Value = double.Parse(element.Value);
                                                        }
                                                        break;
                                                    }
                                                case ComtradeDTBLAnalogColumnName.colSecondary:
                                                    {
                                                        if (element.FirstNode is XElement)
                                                        {
                                                            var formatType = (row[ComtradeDTBLAnalogColumnName.colMin.ToString()] as Arithmetic.Content).FormatType;
                                                            Arithmetic.Content content = new Arithmetic.Content(this.GlobalSetting, formatType, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin) { DefaultBackColor = (row[ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).DefaultBackColor };
                                                            content.LoadXml(element.FirstNode as XElement);
                                                            row[ComtradeDTBLAnalogColumnName.colSecondary.ToString()] = content;
                                                        }
                                                        else
                                                        {
                                                            (row[ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).Value = double.Parse(element.Value);
                                                        }
                                                        break;
                                                    }
                                                case ComtradeDTBLAnalogColumnName.colPS:
                                                    {
                                                        // Stored as the enum value rather than text; empty
                                                        // text leaves the cell as it was.
                                                        if (element.Value != "")
                                                        {
                                                            row[ComtradeDTBLAnalogColumnName.colPS.ToString()] = (PrimarySecondary)Enum.Parse(typeof(PrimarySecondary), element.Value);
                                                        }
                                                        break;
                                                    }
                                                case ComtradeDTBLAnalogColumnName.colVisible:
                                                    {
                                                        // bool.Parse accepts the True or False text that
                                                        // GetXml wrote through ToString.
                                                        row[ComtradeDTBLAnalogColumnName.colVisible.ToString()] = bool.Parse(element.Value);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        this.ErrorWarnings.Add(new ErrorWarning("Unknown element", name + "/DTBLAnalogSignal", element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                                        break;
                                                    }
                                            }
                                        }
                                        // The reference is found by exact channel text, the last
                                        // match winning; a row without a match keeps the reference
                                        // it had. The Update calls then push scale, primary,
                                        // secondary and PS into that signal and recompute min and
                                        // max.
                                        for (int j = 0; j < this.AnalogSignals.Count; j++)
                                        {
                                            if (row[ComtradeDTBLAnalogColumnName.colChannel.ToString()].ToString() == this.AnalogSignals[j].Channel)
                                            {
                                                row[ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString()] = this.AnalogSignals[j];
                                            }
                                        }
                                        this.UpdateSignalScale(i);
                                        this.UpdatePrimaryValue(i);
                                        this.UpdateSecondaryValue(i);
                                        this.UpdatePSValue(i);
                                    }
                                    break;
                                }
                            case "DTBLDigitalSignal":
                                {
                                    // Each row's first child sets the Transient channel of binary
                                    // output i; its full name, namespace included, must be
                                    // colChannel, otherwise a warning is added.
                                    var lst = tempElement.Elements(XName.Get("row")).ToList();
                                    for (int i = 0; i < lst.Count; i++)
                                    {
                                        XElement digitalSignalElement = lst[i];
                                        XElement element = digitalSignalElement.FirstNode as XElement;
                                        switch (element.Name.ToString())
                                        {
                                            case "colChannel":
                                                {
                                                    this.BinOutConfig.BinaryOutputContacts[i].Transient = element.Value;
                                                    break;
                                                }
                                            default:
                                                {
                                                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", name + "/DTBLDigitalSignal", element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                                    break;
                                                }
                                        }
                                    }
                                    break;
                                }
                            default:
                                {
                                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", name, tempElement.Name.LocalName, Utilities.GetPath(tempElement, "/", false), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // A root not named Comtrade adds one warning and loads nothing.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        #region Error and Warning
        public void  ClearErrors()
        {
            // Clears ErrorWarnings and the errors of exactly the Content objects that GetErrors
            // reads, so the two stay in step.
            this.ErrorWarnings.Clear();
            this.UsedSampleRate.ClearErrors();
            this.StartTime.ClearErrors();
            this.EndTime.ClearErrors();
            for (int i = 0; i < this.DTBLAnalogSignal.Rows.Count; i++)
            {
                var row = this.DTBLAnalogSignal.Rows[i];
                (row[ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).ClearErrors();
                (row[ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).ClearErrors();
                (row[ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).ClearErrors();
            }
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list: this instance's warnings, then the errors of UsedSampleRate,
            // StartTime and EndTime, then the scale, primary and secondary errors of each table
            // row in row order. Changing the result leaves ErrorWarnings untouched.
            List<ErrorWarning> lst = new List<ErrorWarning>(this.ErrorWarnings);
            lst.AddRange(this.UsedSampleRate.GetErrors());
            lst.AddRange(this.StartTime.GetErrors());
            lst.AddRange(this.EndTime.GetErrors());
            for (int i = 0; i < this.DTBLAnalogSignal.Rows.Count; i++)
            {
                var row = this.DTBLAnalogSignal.Rows[i];
                lst.AddRange((row[ComtradeDTBLAnalogColumnName.colScale.ToString()] as Arithmetic.Content).GetErrors());
                lst.AddRange((row[ComtradeDTBLAnalogColumnName.colPrimary.ToString()] as Arithmetic.Content).GetErrors());
                lst.AddRange((row[ComtradeDTBLAnalogColumnName.colSecondary.ToString()] as Arithmetic.Content).GetErrors());
            }
            return lst;
        }
        #endregion
    }//public class Comtrade
}//namespace QuareLia.DataManager
