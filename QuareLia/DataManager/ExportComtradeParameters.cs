/*
 * Carries the settings for exporting signals as COMTRADE or CSV, together with the signals to
 * include. The constructor gives every property a default, so Signals starts as an empty list
 * rather than null.
 */
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class ExportComtradeParameters
    {
        public ExportComtradeParameters()
        {
            StationName = "untitled";
            SamplingRate = 1000;
            NominalFrequency = 50;
            LineFrequency = 0;
            StartTime = 0;
            EndTime = 0;
            DeviceID = "";
            // Revision year of the COMTRADE format, kept as text.
            RevisionYear = "1999";
            ExportType = ExportComtradeCSVType.Comtrade;
            Signals = new List<ExportComtradeSignals>();
        }

        public string StationName { get; set; }

        public double SamplingRate { get; set; }

        public double NominalFrequency { get; set; }

        public double LineFrequency { get; set; }

        public double StartTime { get; set; }

        public double EndTime { get; set; }

        public string DeviceID { get; set; }

        public string RevisionYear { get; set; }

        public ExportComtradeCSVType ExportType { get; set; }

        public List<ExportComtradeSignals> Signals { get; set; }
    }

    /// <summary>
    /// One entry of Signals, identifying a signal by type, name and index, with its Status flag.
    /// </summary>
    public class ExportComtradeSignals
    {
        public ExportComtradeSignalType SignalType { get; set; }
        public string SignalName { get; set; }
        public int SignalIndex { get; set; }
        public bool Status { get; set; }
    }
}
