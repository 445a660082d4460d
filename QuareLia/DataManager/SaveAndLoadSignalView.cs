/*
 * Stores the saved state of one signal view and turns it into an XML element and back: cursor
 * times, display flags, axis ranges, graph and curve settings, operation parameters and tables of
 * calculated points. The constructor fills every member with defaults through a fixed series of
 * Initial helpers, and LoadXml relies on what they build, such as OperationList[0] and the
 * PresentableSignal lists, being present before it writes into them. GetXml writes one child
 * element per setting. LoadXml walks the children in document order, accepts a few older names as
 * aliases, ignores a fixed list of obsolete names, and records problems in ErrorWarnings instead
 * of throwing. Calculated points live in DataTable rows whose colObject cell carries the full
 * SaveAndLoadCalculated. AddToDtbl creates these rows and SortDtblCalculatedByTime keeps
 * DtblCalculated in time order.
 */
using QuareLia;
using QuareLia.ComponentModel;
using System.Drawing.Drawing2D;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using ZedGraph;



#region SaveAndLoad

namespace QuareLia.DataManager
{
    /// <summary>
    /// SignalView Save and Load
    /// </summary>
    public class SaveAndLoadSignalView : IDisposable, ICloneable
    {
        #region Var

        /// <summary>
        /// ErrorWarnings
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// GlobalSetting
        /// </summary>
        public GlobalSetting GlobalSetting { get; set; }
        /// <summary>
        /// XRioData
        /// </summary>
        public XRioDataContainer XRioData { get; set; }

        /// <summary>
        /// TMin value
        /// </summary>
        public double Tmin { get; set; }
        /// <summary>
        /// TMax value
        /// </summary>
        public double Tmax { get; set; }
        /// <summary>
        /// Cursor1 Time value
        /// </summary>
        public double C1Time { get; set; }
        /// <summary>
        /// Cursor2 Time value
        /// </summary>
        public double C2Time { get; set; }
        /// <summary>
        /// Cursor3 Time value
        /// </summary>
        public double C3Time { get; set; }
        /// <summary>
        /// Cursor4 Time value
        /// </summary>
        public double C4Time { get; set; }
        /// <summary>
        /// Cursor5 Time value
        /// </summary>
        public double C5Time { get; set; }
        /// <summary>
        /// Cursor6 Time value
        /// </summary>
        public double C6Time { get; set; }

        /// <summary>
        /// Cursor1 Value value
        /// </summary>
        public double C1Value { get; set; }
        /// <summary>
        /// Cursor2 Value value
        /// </summary>
        public double C2Value { get; set; }
        /// <summary>
        /// Cursor3 Value value
        /// </summary>
        public double C3Value { get; set; }
        /// <summary>
        /// Cursor4 Value value
        /// </summary>
        public double C4Value { get; set; }
        /// <summary>
        /// Cursor5 Value value
        /// </summary>
        public double C5Value { get; set; }
        /// <summary>
        /// Cursor6 Value value
        /// </summary>
        public double C6Value { get; set; }

        /// <summary>
        /// SignalNumber1
        /// </summary>
        public string signalnumber1 { get; set; }
        /// <summary>
        /// SignalNumber2
        /// </summary>
        public string signalnumber2 { get; set; }
        /// <summary>
        /// SignalNumber3
        /// </summary>
        public string signalnumber3 { get; set; }
        /// <summary>
        /// SignalNumber4
        /// </summary>
        public string signalnumber4 { get; set; }
        /// <summary>
        /// SignalNumber5
        /// </summary>
        public string signalnumber5 { get; set; }
        /// <summary>
        /// SignalNumber6
        /// </summary>
        public string signalnumber6 { get; set; }

        /// <summary>
        /// Cursor1 RMS value
        /// </summary>
        public double C1RMS { get; set; }
        /// <summary>
        /// Cursor2 RMS value
        /// </summary>
        public double C2RMS { get; set; }
        /// <summary>
        /// Cursor3 RMS value
        /// </summary>
        public double C3RMS { get; set; }
        /// <summary>
        /// Cursor4 RMS value
        /// </summary>
        public double C4RMS { get; set; }
        /// <summary>
        /// Cursor5 RMS value
        /// </summary>
        public double C5RMS { get; set; }
        /// <summary>
        /// Cursor6 RMS value
        /// </summary>
        public double C6RMS { get; set; }

        /// <summary>
        /// Cursor1 Phase value
        /// </summary>
        public double C1Phase { get; set; }
        /// <summary>
        /// Cursor2 Phase value
        /// </summary>
        public double C2Phase { get; set; }
        /// <summary>
        /// Cursor3 Phase value
        /// </summary>
        public double C3Phase { get; set; }
        /// <summary>
        /// Cursor4 Phase value
        /// </summary>
        public double C4Phase { get; set; }
        /// <summary>
        /// Cursor5 Phase value
        /// </summary>
        public double C5Phase { get; set; }
        /// <summary>
        /// Cursor6 Phase value
        /// </summary>
        public double C6Phase { get; set; }

        /// <summary>
        /// Cursor1 Frequency value
        /// </summary>
        public double C1Frequency { get; set; }
        /// <summary>
        /// Cursor2 Frequency value
        /// </summary>
        public double C2Frequency { get; set; }
        /// <summary>
        /// Cursor3 Frequency value
        /// </summary>
        public double C3Frequency { get; set; }
        /// <summary>
        /// Cursor4 Frequency value
        /// </summary>
        public double C4Frequency { get; set; }
        /// <summary>
        /// Cursor5 Frequency value
        /// </summary>
        public double C5Frequency { get; set; }
        /// <summary>
        /// Cursor6 Frequency value
        /// </summary>
        public double C6Frequency { get; set; }
        /// <summary>
        /// Trackbar1 Manual
        /// </summary>
        public bool trackbar1Manual { get; set; }
        /// <summary>
        /// Trackbar2 Manual
        /// </summary>
        public bool trackbar2Manual { get; set; }
        /// <summary>
        /// Trackbar3 Manual
        /// </summary>
        public bool trackbar3Manual { get; set; }
        /// <summary>
        /// Zoom Mode :
        /// True - Zoom Mode, False - Pan Mode
        /// </summary>
        public bool ZoomMode { get; set; }

        /// <summary>
        /// Optimize All
        /// </summary>
        public bool OptimizeAll { get; set; }


        /// <summary>
        /// Optimize All In Lissajous
        /// </summary>
        public LissajousOptimizeTypes OptimizeAllLissajous { get; set; }

        /// <summary>
        /// Show Cursor Panel
        /// </summary>
        public bool ShowCursorPanel { get; set; }
        /// <summary>
        /// ShowCursor1
        /// </summary>
        public bool ShowCursor1 { get; set; }
        /// <summary>
        /// ShowCursor2
        /// </summary>
        public bool ShowCursor2 { get; set; }
        /// <summary>
        /// ShowCursor3
        /// </summary>
        public bool ShowCursor3 { get; set; }

        /// <summary>
        /// Cursor Table : Bool value
        /// </summary>
        public bool ShowTable { get; set; }
        /// <summary>
        /// Cursor Table : Bool value
        /// </summary>
        public bool ShowTable_C1 { get; set; }
        /// <summary>
        /// Cursor Table : Bool value
        /// </summary>
        public bool ShowTable_C2 { get; set; }
        /// <summary>
        /// Cursor Table : Bool value
        /// </summary>
        public bool ShowTable_C3 { get; set; }
        /// <summary>
        /// Cursor Table : Bool value
        /// </summary>
        public bool ShowTable_C2C1 { get; set; }
        /// <summary>
        /// Cursor Table : Bool value
        /// </summary>
        public bool ShowTable_C3C2 { get; set; }
        /// <summary>
        /// Cursor Table : Bool value
        /// </summary>
        public bool ShowTable_C1C3 { get; set; }

        /// <summary>
        /// Show Operation
        /// </summary>
        public bool ShowOperation { get; set; }
        /// <summary>
        /// Show Hide Signals
        /// </summary>
        public bool ShowHideSignals { get; set; }
        /// <summary>
        /// Live Scroll
        /// </summary>
        public bool LiveScroll { get; set; }
        /// <summary>
        /// RMS: Bool value
        /// </summary>
        public bool RMS { get; set; }
        /// <summary>
        /// Snap To Special Value
        /// </summary>
        public bool SnapToSpecialValue { get; set; }
        /// <summary>
        /// Highlight Current State
        /// </summary>
        public bool HighlightCurrentState { get; set; }
        /// <summary>
        /// Show Time On Signal
        /// </summary>
        public bool ShowTimeOnBinary { get; set; }
        /// <summary>
        /// Select Value On Lissajous
        /// </summary>
        public bool SelectValue { get; set; }
        /// <summary>
        /// Precision int value
        /// </summary>
        public int Precision { get; set; }
        /// <summary>
        /// Dynamic Zoom
        /// </summary>
        public bool DynamicZoom { get; set; }

        /// <summary>
        /// Zedgraph Data from ZgcSignal
        /// </summary>
        public ListSaveAndLoadZedGraphs ZedgraphData { get; set; }

        /// <summary>
        /// Line Item Analog Actual Value
        /// </summary>
        public List<SaveAndLoadCurves> LineItemAnalogActualValue { get; set; }

        /// <summary>
        /// Cursor Table
        /// </summary>
        public DataTable DtblCursor { get; set; }

        /// <summary>
        /// The new dtbl calculated
        /// </summary>
        public DataTable DtblCalculated { get; set; }

        /// <summary>
        /// Data of Auto Add Time
        /// </summary>
        public DataTable DataOfAutoAddTime { get; set; }
        /// <summary>
        /// Data of Auto Add Time: For Report
        /// </summary>
        public DataTable DataOfAutoAddTime_ForReport { get; set; }

        /// <summary>
        /// Auto Add Time double value : by default 0 : 0 means not active
        /// </summary>
        public double AutoAddTime { get; set; }
        /// <summary>
        /// RMS PeriodForRMS double value
        /// </summary>
        public double PeriodForRMS { get; set; }
        /// <summary>
        /// Number of period Int
        /// </summary>
        public int NumberOfPeriod { get; set; }
        /// <summary>
        /// int-Number of point in each period\n\r[it's for analog curves just]
        /// </summary>
        public int NumberOfPointInGraph { get; set; }
        /// <summary>
        /// XMin value
        /// </summary>
        public double XMin { get; set; }
        /// <summary>
        /// XMax value
        /// </summary>
        public double XMax { get; set; }
        /// <summary>
        /// YMin value
        /// </summary>
        public double YMin { get; set; }
        /// <summary>
        /// YMax value
        /// </summary>
        public double YMax { get; set; }
        /// <summary>
        /// tabControl SelectedIndex
        /// </summary>
        public int tabControl_SelectedIndex { get; set; }

        /// <summary>
        /// Show Actual Signals In Diagrams
        /// </summary>
        public List<ShowActualSignalsInDiagram> ShowActualSignalsInDiagrams { get; set; }

        /// <summary>
        /// Operation List
        /// </summary>
        public List<SaveAndLoadOperationParameters> OperationList { get; set; }
        /// <summary>
        /// Number Of Operation
        /// </summary>
        public int NumberOfOperation { get; set; }

        /// <summary>
        /// All Active Digital All
        /// </summary>
        public bool AllActiveDigitalAll { get; set; }

        /// <summary>
        /// Presentable Signal
        /// </summary>
        public List<List<bool>> PresentableSignal { get; set; }

        /// <summary>
        /// IsLissajous
        /// </summary>
        public bool IsLissajous
        {
            get
            {
                // True only when the first operation's type name contains
                // Constants.ShowLissajousString and both of its first two signals are something
                // other than Constants.NoneSignal. OperationList must hold at least one entry with
                // at least two Signals, or the indexing throws. After Dispose, OperationList is
                // null, so reading this property then throws.
                var _bool = OperationList[0].OperationType.ToString().Contains(Constants.ShowLissajousString) &&
                     OperationList[0].Signals[0].Operation_Signal != Constants.NoneSignal &&
                     OperationList[0].Signals[1].Operation_Signal != Constants.NoneSignal;

                // Reading this property changes state. When the view is not Lissajous, any
                // non-zero tab index is forced back to 0, so a saved index of 1 reads as 0 after
                // the first call and GetXml writes 0 from then on.
                if (!_bool && tabControl_SelectedIndex != 0)
                    tabControl_SelectedIndex = 0;

                return _bool;
            }
        }

        #endregion

        #region Get/Load XML

        /// <summary>
        /// GetXml
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            // The root name must equal xNameBase in LoadXml exactly. Any other root is rejected
            // there with a single "Invalid element" warning and nothing is read.
            var doc = new XElement(XName.Get("SignalViewSaveLoadDataClass"));

            // For a double, -0.0 == 0 is true, so a negative zero is written as 0 rather than -0.
            // Any other value, such as -0.5 or 3, passes through unchanged.
            doc.Add(new XElement(XName.Get("Tmin"), Tmin == 0 ? 0 : Tmin));
            doc.Add(new XElement(XName.Get("Tmax"), Tmax));
            // Only the six cursor times are written. The C1Value to C6Value, RMS, Phase and
            // Frequency members are not saved, so after a load they keep whatever they held
            // before, which is 0 on a freshly built object.
            doc.Add(new XElement(XName.Get("C1Time"), C1Time));
            doc.Add(new XElement(XName.Get("C2Time"), C2Time));

            doc.Add(new XElement(XName.Get("C3Time"), C3Time));
            doc.Add(new XElement(XName.Get("C4Time"), C4Time));
            doc.Add(new XElement(XName.Get("C5Time"), C5Time));
            doc.Add(new XElement(XName.Get("C6Time"), C6Time));

            // The signal numbers are written as element text. After a round trip, LoadXml reads
            // them back through element.Value, so a member that was null before saving comes back
            // as an empty string.
            doc.Add(new XElement(XName.Get("signalnumber1"), signalnumber1));
            doc.Add(new XElement(XName.Get("signalnumber2"), signalnumber2));
            doc.Add(new XElement(XName.Get("signalnumber3"), signalnumber3));
            doc.Add(new XElement(XName.Get("signalnumber4"), signalnumber4));
            doc.Add(new XElement(XName.Get("signalnumber5"), signalnumber5));
            doc.Add(new XElement(XName.Get("signalnumber6"), signalnumber6));
            // Bools are written in XmlConvert form, true or false, and LoadXml reads them back
            // through Utilities.ParseBool.
            doc.Add(new XElement(XName.Get("trackbar1Manual"), trackbar1Manual));
            doc.Add(new XElement(XName.Get("trackbar2Manual"), trackbar2Manual));
            doc.Add(new XElement(XName.Get("trackbar3Manual"), trackbar3Manual));
            doc.Add(new XElement(XName.Get("ZoomMode"), ZoomMode));
            doc.Add(new XElement(XName.Get("OptimizeAll"), OptimizeAll));

            // The enum is written by member name. LoadXml first tries to read a name or number and
            // only then falls back to reading the text as a bool, so files that stored a plain
            // bool here still load.
            doc.Add(new XElement(XName.Get("OptimizeAllLissajous"), OptimizeAllLissajous));

            doc.Add(new XElement(XName.Get("ShowOperation"), ShowOperation));
            doc.Add(new XElement(XName.Get("ShowHideSignals"), ShowHideSignals));
            doc.Add(new XElement(XName.Get("LiveScroll"), LiveScroll));

            doc.Add(new XElement(XName.Get("ShowCursorPanel"), ShowCursorPanel));
            doc.Add(new XElement(XName.Get("ShowCursor1"), ShowCursor1));
            doc.Add(new XElement(XName.Get("ShowCursor2"), ShowCursor2));
            doc.Add(new XElement(XName.Get("ShowCursor3"), ShowCursor3));

            doc.Add(new XElement(XName.Get("ShowTable"), ShowTable));
            doc.Add(new XElement(XName.Get("ShowTable_C1"), ShowTable_C1));
            doc.Add(new XElement(XName.Get("ShowTable_C2"), ShowTable_C2));
            doc.Add(new XElement(XName.Get("ShowTable_C3"), ShowTable_C3));
            doc.Add(new XElement(XName.Get("ShowTable_C2C1"), ShowTable_C2C1));
            doc.Add(new XElement(XName.Get("ShowTable_C3C2"), ShowTable_C3C2));
            doc.Add(new XElement(XName.Get("ShowTable_C1C3"), ShowTable_C1C3));

            doc.Add(new XElement(XName.Get("RMS"), RMS));
            doc.Add(new XElement(XName.Get("SnapToSpecialValue"), SnapToSpecialValue));
            doc.Add(new XElement(XName.Get("HighlightCurrentState"), HighlightCurrentState));
            doc.Add(new XElement(XName.Get("ShowTimeOnBinary"), ShowTimeOnBinary));
            doc.Add(new XElement(XName.Get("SelectValue"), SelectValue));
            // Precision is an int but LoadXml reads it through ParseDouble and casts. A
            // hand-edited value such as 2.7 therefore loads as 2.
            doc.Add(new XElement(XName.Get("Precision"), Precision));

            // AutoAddTime, PeriodForRMS and NumberOfPeriod are saved next to each other. LoadXml
            // reads each by name, so the order of these elements in a file does not matter.
            doc.Add(new XElement(XName.Get("AutoAddTime"), AutoAddTime));
            doc.Add(new XElement(XName.Get("PeriodForRMS"), PeriodForRMS));
            doc.Add(new XElement(XName.Get("NumberOfPeriod"), NumberOfPeriod));
            doc.Add(new XElement(XName.Get("NumberOfPointInGraph"), NumberOfPointInGraph));
            doc.Add(new XElement(XName.Get("XMin"), XMin));
            doc.Add(new XElement(XName.Get("XMax"), XMax));
            doc.Add(new XElement(XName.Get("YMin"), YMin));
            doc.Add(new XElement(XName.Get("YMax"), YMax));
            // This is the current field value. If IsLissajous was read earlier while the view was
            // not Lissajous, that read has already forced the index to 0.
            doc.Add(new XElement(XName.Get("tabControl_SelectedIndex"), tabControl_SelectedIndex));
            doc.Add(new XElement(XName.Get("DynamicZoom"), DynamicZoom));

            // Each graph and curve writes its own child element. LoadXml treats every child of
            // these two wrappers as one item, in order, without checking the child names.
            doc.Add(new XElement(XName.Get("ZedgraphData"), ZedgraphData.Select(zedgraph => zedgraph.GetXml(false))));
            doc.Add(new XElement(XName.Get("LineItemAnalogActualValue"), LineItemAnalogActualValue.Select(curve => curve.GetXml(false))));
            // Only the object in colObject is written; the other six cells are rebuilt from it on
            // load through AddToDtbl. Every row must hold a SaveAndLoadCalculated in colObject,
            // because the as-cast gives null for anything else and the GetXml call on it then
            // throws.
            doc.Add(new XElement(XName.Get("DataOfAutoAddTime"), DataOfAutoAddTime.Rows.Cast<DataRow>().Select(r => (r[SignalViewCalculatedColumns.colObject.ToString()] as SaveAndLoadCalculated).GetXml(false))));
            // Rows are written in table order. For DtblCalculated that is time order when rows
            // were added through AddToDtbl with sorting, and LoadXml sorts again as it reads.
            doc.Add(new XElement(XName.Get("DtblCalculated"), DtblCalculated.Rows.Cast<DataRow>().Select(r => (r[SignalViewCalculatedColumns.colObject.ToString()] as SaveAndLoadCalculated).GetXml(false))));


            // These lists are serialized in full. After Dispose, ShowActualSignalsInDiagrams and
            // OperationList are null, and these Select calls then throw.
            doc.Add(new XElement(XName.Get("ShowActualSignalsInDiagrams"), ShowActualSignalsInDiagrams.Select(showActualSignalsInDiagram => showActualSignalsInDiagram.GetXml(false))));
            // Every operation slot is written, including the unused default ones that pad the list
            // to Constants.MaxNumberOfOperation. NumberOfOperation follows as a separate element.
            doc.Add(new XElement(XName.Get("OperationList"), OperationList.Select(operation => operation.GetXml(false))));
            doc.Add(new XElement(XName.Get("NumberOfOperation"), NumberOfOperation));

            doc.Add(new XElement(XName.Get("AllActiveDigitalAll"), AllActiveDigitalAll));

            // Each flag becomes "True," or "False," and each inner list ends with "\n". LoadXml
            // splits on those same two separators, so the text reads like True,False,\nFalse,\n
            // for two lists holding two flags and one flag.
            doc.Add(new XElement(XName.Get("PresentableSignal"), Utilities.Sum(PresentableSignal, a => Utilities.Sum(a, r => r.ToString() + ",") + "\n")));

            return doc;
        }
        /// <summary>
        /// LoadXml
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // This name serves both as the expected root name and as the source label on every
            // ErrorWarning raised during the load.
            string xNameBase = "SignalViewSaveLoadDataClass";

            // Any exception in the loop ends the load and adds one "Invalid element" warning for
            // the root. Examples are an unknown enum name, a bad bool in PresentableSignal, or a
            // non-element node. Members set before the failure keep their new values, and later
            // ones keep their old values.
            try
            {
                // A null xElement throws on .Name and lands in the catch, which is why both
                // warning paths test for null before reading the name and path.
                if (xElement.Name == xNameBase)
                {
                    // A root with no children gives null and the loop does not run. A first child
                    // that is a comment or text node is not an XElement, so the cast throws and
                    // the load ends in the catch.
                    XElement element = (XElement)xElement.FirstNode;

                    // The diagram list is rebuilt with its defaults before any element is read. A
                    // file without a ShowActualSignalsInDiagrams element therefore still ends with
                    // the default list rather than the one held before.
                    this.InitialShowActualSignalsInDiagrams();

                    while (element != null)
                    {
                        // Only the local name is matched, so a namespace prefix on an element does
                        // not change which case runs.
                        switch (element.Name.LocalName)
                        {
                            // Obsolete elements: ignored
                            case "zaribHeight":
                            case "ShowSignalInCurrentState":
                            case "RMSPeriod":
                            case "YminVa":
                            case "YmaxVa":
                            case "VisibilityVa":
                            case "ScaleVa":
                            case "VisibilityVa1":
                            case "VisibilityVa2":
                            case "VisibilityVa3":
                            case "BoldVa1":
                            case "BoldVa2":
                            case "BoldVa3":
                            case "YminVb":
                            case "YmaxVb":
                            case "VisibilityVb":
                            case "ScaleVb":
                            case "VisibilityVb1":
                            case "BoldVb1":
                            case "YminIa":
                            case "YmaxIa":
                            case "VisibilityIa":
                            case "ScaleIa":
                            case "VisibilityIa1":
                            case "VisibilityIa2":
                            case "VisibilityIa3":
                            case "BoldIa1":
                            case "BoldIa2":
                            case "BoldIa3":
                            case "YminIb":
                            case "YmaxIb":
                            case "VisibilityIb":
                            case "ScaleIb":
                            case "VisibilityIb1":
                            case "VisibilityIb2":
                            case "VisibilityIb3":
                            case "BoldIb1":
                            case "BoldIb2":
                            case "BoldIb3":
                            case "VisibilityDigital":
                            case "VisibilityBinOut1":
                            case "VisibilityBinOut2":
                            case "VisibilityBinOut3":
                            case "VisibilityBinOut4":
                            case "VisibilityBinInput1":
                            case "VisibilityBinInput2":
                            case "VisibilityBinInput3":
                            case "VisibilityBinInput4":
                            case "VisibilityBinInput5":
                            case "VisibilityBinInput6":
                            case "VisibilityBinInput7":
                            case "VisibilityBinInput8":
                            case "VisibilityDigitalAll":
                            case "VisibilityHarmonicVA":
                            case "VisibilityHarmonicVB":
                            case "VisibilityHarmonicIA":
                            case "VisibilityHarmonicIB":
                            case "VisibilityAddedVa1":
                            case "VisibilityAddedVa2":
                            case "VisibilityAddedVa3":
                            case "VisibilityAddedVb1":
                            case "VisibilityAddedIa1":
                            case "VisibilityAddedIa2":
                            case "VisibilityAddedIa3":
                            case "VisibilityAddedIb1":
                            case "VisibilityAddedIb2":
                            case "VisibilityAddedIb3":
                            case "MesurmentNumber":
                            case "AllState":
                            case "CurrentState":
                            case "C1_Coe":
                            case "C2_Coe":
                            case "C3_Coe":
                            case "C4_Coe":
                            case "C5_Coe":
                            case "C6_Coe":
                            case "C7_Coe":
                            case "C8_Coe":
                                break;

                            case "Tmin":
                                // Each numeric setting goes through Utilities.ParseDouble, which
                                // receives the element, the source label and ErrorWarnings.
                                this.Tmin = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "Tmax":
                                this.Tmax = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "trackbar1":
                            // "trackbar1" is accepted as another name for C1Time, and "trackbar2"
                            // for C2Time. If a file holds both names, the one that comes later in
                            // the document wins.
                            case "C1Time":
                                this.C1Time = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "trackbar2":
                            case "C2Time":
                                this.C2Time = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "C3Time":
                                this.C3Time = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "C4Time":
                                this.C4Time = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "C5Time":
                                this.C5Time = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "C6Time":
                                this.C6Time = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "signalnumber1":
                                // The text is stored as it stands. Nothing here checks it against
                                // known signals or Constants.NoneSignal.
                                this.signalnumber1 = element.Value;
                                break;
                            case "signalnumber2":
                                this.signalnumber2 = element.Value;
                                break;
                            case "signalnumber3":
                                this.signalnumber3 = element.Value;
                                break;
                            case "signalnumber4":
                                this.signalnumber4 = element.Value;
                                break;
                            case "signalnumber5":
                                this.signalnumber5 = element.Value;
                                break;
                            case "signalnumber6":
                                this.signalnumber6 = element.Value;
                                break;

                            case "trackbar1Manual":
                                this.trackbar1Manual = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "trackbar2Manual":
                                this.trackbar2Manual = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "trackbar3Manual":
                                this.trackbar3Manual = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "ZoomMode":
                                this.ZoomMode = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "OptimizeAll":
                                this.OptimizeAll = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "OptimizeAllLissajous":
                                var lissajousOptimizeTypes = LissajousOptimizeTypes.None;
                                // Enum.TryParse accepts a member name or a number. If it fails,
                                // the out variable no longer holds None, so the fallback always
                                // assigns. Text that is neither, such as true, is read as a bool:
                                // true gives the member with value 1 and false the member with
                                // value 0.
                                if (!Enum.TryParse(element.Value, out lissajousOptimizeTypes))
                                    lissajousOptimizeTypes = (LissajousOptimizeTypes)(Utilities.ParseBool(element, xNameBase, this.ErrorWarnings) ? 1 : 0);
                                this.OptimizeAllLissajous = lissajousOptimizeTypes;
                                break;


                            case "ShowOperation":
                                this.ShowOperation = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowHideSignals":
                                this.ShowHideSignals = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "LiveScroll":
                                this.LiveScroll = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "ShowCursorPanel":
                            case "ShowCursor":
                                // "ShowCursor" is an older name for the cursor-panel flag and sets
                                // the same member.
                                this.ShowCursorPanel = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowCursor1":
                                this.ShowCursor1 = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowCursor2":
                                this.ShowCursor2 = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowCursor3":
                                this.ShowCursor3 = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;


                            case "ShowTable":
                                this.ShowTable = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowTable_C1":
                                this.ShowTable_C1 = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowTable_C2":
                                this.ShowTable_C2 = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowTable_C3":
                                this.ShowTable_C3 = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowTable_C2C1":
                                this.ShowTable_C2C1 = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowTable_C3C2":
                                this.ShowTable_C3C2 = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowTable_C1C3":
                                this.ShowTable_C1C3 = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "RMS":
                                this.RMS = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "SnapToSpecialValue":
                                this.SnapToSpecialValue = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "HighlightCurrentState":
                                this.HighlightCurrentState = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "ShowTimeOnBinary":
                                this.ShowTimeOnBinary = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "SelectValue":
                                this.SelectValue = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "Precision":
                                // The cast truncates toward zero, so 2.9 loads as 2 and -1.5 as
                                // -1. The same holds for NumberOfPeriod, NumberOfPointInGraph and
                                // the tab index below.
                                this.Precision = (int)Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "AutoAddTime":
                                this.AutoAddTime = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "PeriodForRMS":
                                this.PeriodForRMS = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "NumberOfPeriod":
                                this.NumberOfPeriod = (int)Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "NumberOfPointInGraph":
                                this.NumberOfPointInGraph = (int)Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "XMin":
                                this.XMin = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "XMax":
                                this.XMax = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "YMin":
                                this.YMin = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "YMax":
                                this.YMax = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "tabControl_SelectedIndex":
                                // The loaded index is stored without a range check. The next read
                                // of IsLissajous resets it to 0 unless the first operation is a
                                // Lissajous one.
                                this.tabControl_SelectedIndex = (int)Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "DynamicZoom":
                                this.DynamicZoom = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "Operation":
                                // The single-operation elements from here to Operation_CalcType2
                                // all write into OperationList[0], which the constructor has
                                // already created. If an OperationList element comes earlier in
                                // the file, these overwrite its first entry; if it comes later, it
                                // replaces them. Enum.Parse is case-sensitive and throws on
                                // unknown text, which ends the load.
                                this.OperationList[0].OperationType = (SignalViewOperation)Enum.Parse(typeof(SignalViewOperation), element.Value);
                                break;
                            case "Operation_Signal1":
                                // Signals[0] and Signals[1] must both exist on the first operation
                                // for any of the ...1 and ...2 elements to load.
                                this.OperationList[0].Signals[0].Operation_Signal = element.Value;
                                break;
                            case "Operation_Signal2":
                                this.OperationList[0].Signals[1].Operation_Signal = element.Value;
                                break;

                            case "AllStateLissajous":
                                this.OperationList[0].AllStateLissajous = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "CurrentCorrection":
                                this.OperationList[0].CurrentCorrection = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "StateNoLissajous":
                                this.OperationList[0].StateNoLissajous = (int)Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "Coef1":
                                this.OperationList[0].Signals[0].Coef = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "Coef2":
                                this.OperationList[0].Signals[1].Coef = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "UnitCoef1":
                                this.OperationList[0].Signals[0].UnitCoef = element.Value;
                                break;
                            case "UnitCoef2":
                                this.OperationList[0].Signals[1].UnitCoef = element.Value;
                                break;
                            case "NameSignal1":
                                this.OperationList[0].Signals[0].NameSignal = element.Value;
                                break;
                            case "NameSignal2":
                                this.OperationList[0].Signals[1].NameSignal = element.Value;
                                break;

                            case "CalculateKneePoint":
                                this.OperationList[0].CalculateKneePoint = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "StartVoltage":
                                this.OperationList[0].StartVoltage = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "Percent":
                                this.OperationList[0].Percent = Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "ShowPointOfLissajous":
                                this.OperationList[0].ShowPointOfLissajous = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "AdvancedSignal1":
                                this.OperationList[0].Signals[0].AdvancedSignal = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "AdvancedSignal2":
                                this.OperationList[0].Signals[1].AdvancedSignal = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "AdvancedOperation":
                                this.OperationList[0].AdvancedOperation = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "OperationGraph_Title":
                                this.OperationList[0].OperationGraph_Title = element.Value;
                                break;

                            case "Operation_Signal_Analog1":
                                // These are read as doubles and truncated to int, so 3.0 becomes
                                // 3.
                                this.OperationList[0].Signals[0].Operation_Signal_Analog = (int)Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "Operation_Signal_Analog2":
                                this.OperationList[0].Signals[1].Operation_Signal_Analog = (int)Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "Operation_Signal_Digital1":
                                this.OperationList[0].Signals[0].Operation_Signal_Digital = (int)Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "Operation_Signal_Digital2":
                                this.OperationList[0].Signals[1].Operation_Signal_Digital = (int)Utilities.ParseDouble(element, xNameBase, this.ErrorWarnings);
                                break;
                            case "Operation_CalcType1":
                                // An unknown calculation type makes Enum.Parse throw, and every
                                // element after this one is skipped through the catch.
                                this.OperationList[0].Signals[0].Operation_CalcType = (SignalViewCalculateType)Enum.Parse(typeof(SignalViewCalculateType), element.Value);
                                break;
                            case "Operation_CalcType2":
                                this.OperationList[0].Signals[1].Operation_CalcType = (SignalViewCalculateType)Enum.Parse(typeof(SignalViewCalculateType), element.Value);
                                break;

                            case "ZedgraphData":
                                // Existing graphs are dropped and each child element is loaded
                                // into a new SaveAndLoadZedGraphs. The list length follows the
                                // file.
                                this.ZedgraphData.Clear();
                                foreach (XElement item in element.Elements())
                                {
                                    SaveAndLoadZedGraphs cls = new SaveAndLoadZedGraphs();
                                    cls.LoadXml(item);
                                    this.ZedgraphData.Add(cls);
                                }
                                break;

                            case "LineItemAnalogActualValue":
                                // The default curves built by InitialLineItemAnalogActualValue are
                                // discarded and replaced by exactly the curves in the file, in
                                // file order.
                                this.LineItemAnalogActualValue.Clear();
                                foreach (XElement item in element.Elements())
                                {
                                    SaveAndLoadCurves cls = new SaveAndLoadCurves();
                                    cls.LoadXml(item);
                                    this.LineItemAnalogActualValue.Add(cls);
                                }
                                break;

                            case "DataOfAutoAddTime":
                                // Only children named SaveAndLoadCalculated are read. Any other
                                // child of this wrapper is skipped without a warning.
                                Utilities.DisposeClear(this.DataOfAutoAddTime.Rows);
                                List<XElement> xElementAutoAddTime = element.Elements(XName.Get("SaveAndLoadCalculated")).ToList();
                                for (int i = 0; i < xElementAutoAddTime.Count; i++)
                                {
                                    // The loaded object is temporary: AddToDtbl builds a fresh
                                    // SaveAndLoadCalculated for the row. Only Calculated, Time,
                                    // ValueFinal, ValueSlope, ValueSig1 and ValueSig2 carry over
                                    // into the table.
                                    SaveAndLoadCalculated cls = new SaveAndLoadCalculated(this.GlobalSetting, this.XRioData);
                                    cls.LoadXml(xElementAutoAddTime[i]);

                                    // sort is false, so auto-add rows keep their file order.
                                    this.AddToDtbl(this.DataOfAutoAddTime, false, cls.Calculated, cls.Time.Value, cls.ValueFinal.Value, cls.ValueSlope.Value, cls.ValueSig1.Value, cls.ValueSig2.Value);
                                }
                                break;

                            case "DtblCalculated":
                                Utilities.DisposeClear(this.DtblCalculated.Rows);
                                List<XElement> xElementDtblCalculated = element.Elements(XName.Get("SaveAndLoadCalculated")).ToList();
                                for (int i = 0; i < xElementDtblCalculated.Count; i++)
                                {
                                    SaveAndLoadCalculated cls = new SaveAndLoadCalculated(this.GlobalSetting, this.XRioData);
                                    cls.LoadXml(xElementDtblCalculated[i]);

                                    // sort is true, so the whole DtblCalculated is re-sorted after
                                    // each row is added, and the table ends in ascending time
                                    // order whatever order the file used.
                                    this.AddToDtbl(this.DtblCalculated, true, cls.Calculated, cls.Time.Value, cls.ValueFinal.Value, cls.ValueSlope.Value, cls.ValueSig1.Value, cls.ValueSig2.Value);
                                }
                                break;
                            case "ShowActualSignalsInDiagrams":
                                // The list just rebuilt with defaults is emptied and refilled from
                                // the file. Its length then follows the file and need not equal
                                // Constants.CountActualBinary.
                                Utilities.DisposeClear(this.ShowActualSignalsInDiagrams);
                                foreach (XElement item in element.Elements())
                                {
                                    ShowActualSignalsInDiagram cls = new ShowActualSignalsInDiagram();
                                    cls.LoadXml(item);
                                    this.ShowActualSignalsInDiagrams.Add(cls);
                                }
                                break;
                            case "OperationList":
                                Utilities.DisposeClear(this.OperationList);
                                // Each loaded entry is numbered by its position in the file,
                                // starting at 0, and that number is passed to its constructor
                                // before its XML is read.
                                int numberOfOperation = 0;
                                foreach (XElement item in element.Elements())
                                {
                                    SaveAndLoadOperationParameters cls = new SaveAndLoadOperationParameters(this.GlobalSetting, this.XRioData, numberOfOperation);
                                    cls.LoadXml(item);
                                    this.OperationList.Add(cls);
                                    numberOfOperation++;
                                }
                                // The list is padded with default slots up to
                                // Constants.MaxNumberOfOperation. For example, if a file holds 2
                                // and the maximum were 5, slots 2, 3 and 4 are added. A file
                                // holding more than the maximum is kept as it is, with no
                                // trimming.
                                for (int i = this.OperationList.Count; i < Constants.MaxNumberOfOperation; i++)
                                {
                                    this.OperationList.Add(new SaveAndLoadOperationParameters(this.GlobalSetting, this.XRioData, i));
                                }
                                break;
                            case "NumberOfOperation":
                                // This overload takes the raw text plus explicit labels, so a
                                // warning here names NumberOfOperation rather than the root name.
                                this.NumberOfOperation = (int)Utilities.ParseDouble(element.Value, "NumberOfOperation", "NumberOfOperation", "", this.ErrorWarnings);
                                break;
                            case "AllActiveDigitalAll":
                                this.AllActiveDigitalAll = Utilities.ParseBool(element, xNameBase, this.ErrorWarnings);
                                break;

                            case "PresentableSignal":
                                // Empty pieces are removed, so the trailing comma and newline
                                // written by GetXml produce no extra entries.
                                var values = element.Value.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i = 0; i < values.Length; i++)
                                {
                                    var vv = values[i].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                                    for (int j = 0; j < vv.Length; j++)
                                    {
                                        // Flags are written into the lists InitialData built and
                                        // none are added. Extra rows or flags in the file throw
                                        // out of range, and bool.Parse throws on text that is not
                                        // a bool; either ends the load through the catch.
                                        // Positions the file does not cover keep their value.
                                        this.PresentableSignal[i][j] = bool.Parse(vv[j]);
                                    }
                                }
                                break;
                            default:
                                // Unrecognised names only produce a warning, and reading continues
                                // with the next sibling.
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", xNameBase, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        // A comment or text node between elements makes this cast throw, which
                        // ends the load through the catch.
                        element = (XElement)element.NextNode;
                    }
                }
                else
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", xNameBase, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", xNameBase, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        #endregion

        #region Initial Function

        /// <summary>
        /// The Class
        /// </summary>
        public SaveAndLoadSignalView(GlobalSetting globalSetting, XRioDataContainer xRioData)
        {
            // These two must be set before the Initial calls, because InitialOperationList passes
            // them to every SaveAndLoadOperationParameters it creates.
            this.GlobalSetting = globalSetting;
            this.XRioData = xRioData;

            // ErrorWarnings starts empty. LoadXml only appends to it, so warnings from several
            // loads into the same object pile up until the caller clears the list.
            this.ErrorWarnings = new List<ErrorWarning>();

            // Scalars and PresentableSignal come first, then the three tables with their
            // seven-column layout. DtblCursor is not created and stays null until a caller sets
            // it.
            this.InitialData();
            this.InitialDtblCalculated();
            this.InitialDataOfAutoAddTime();
            this.InitialDataOfAutoAddTime_ForReport();

            // The graph list starts empty; only LoadXml or a caller adds graphs.
            this.ZedgraphData = new ListSaveAndLoadZedGraphs();
            this.InitialLineItemAnalogActualValue();

            this.InitialShowActualSignalsInDiagrams();
            // Built last, with Constants.MaxNumberOfOperation slots. This guarantees that
            // IsLissajous and the single-operation cases in LoadXml can index entry 0.
            this.InitialOperationList();
        }
        /// <summary>
        /// The Class in Clone
        /// </summary>
        public SaveAndLoadSignalView(SaveAndLoadSignalView other)
        {
            // GlobalSetting and XRioData are shared by reference with the source; every list and
            // table below is rebuilt through Utilities helpers.
            this.GlobalSetting = other.GlobalSetting;
            this.XRioData = other.XRioData;
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            //cursor
            this.Tmin = other.Tmin;
            // The scalars are copied one by one. Any member added to the class must also be copied
            // here, or Clone silently returns it with its type default.
            this.Tmax = other.Tmax;
            this.C1Time = other.C1Time;
            this.C2Time = other.C2Time;

            this.C3Time = other.C3Time;
            this.C4Time = other.C4Time;
            this.C5Time = other.C5Time;
            this.C6Time = other.C6Time;

            this.C1Value = other.C1Value;
            this.C2Value = other.C2Value;
            this.C3Value = other.C3Value;

            this.C4Value = other.C4Value;
            this.C5Value = other.C5Value;
            this.C6Value = other.C6Value;
            this.signalnumber1 = other.signalnumber1;
            this.signalnumber2 = other.signalnumber2;
            this.signalnumber3 = other.signalnumber3;

            this.signalnumber4 = other.signalnumber4;
            this.signalnumber5 = other.signalnumber5;
            this.signalnumber6 = other.signalnumber6;

            this.C1RMS = other.C1RMS;
            this.C2RMS = other.C2RMS;
            this.C3RMS = other.C3RMS;

            this.C4RMS = other.C4RMS;
            this.C5RMS = other.C5RMS;
            this.C6RMS = other.C6RMS;

            this.C1Phase = other.C1Phase;
            this.C2Phase = other.C2Phase;
            this.C3Phase = other.C3Phase;

            this.C4Phase = other.C4Phase;
            this.C5Phase = other.C5Phase;
            this.C6Phase = other.C6Phase;

            this.C1Frequency = other.C1Frequency;
            this.C2Frequency = other.C2Frequency;
            this.C3Frequency = other.C3Frequency;

            this.C4Frequency = other.C4Frequency;
            this.C5Frequency = other.C5Frequency;
            this.C6Frequency = other.C6Frequency;

            this.trackbar1Manual = other.trackbar1Manual;
            this.trackbar2Manual = other.trackbar2Manual;
            this.trackbar3Manual = other.trackbar3Manual;

            this.ZoomMode = other.ZoomMode;

            this.OptimizeAll = other.OptimizeAll;

            this.OptimizeAllLissajous = other.OptimizeAllLissajous;

            this.ShowCursorPanel = other.ShowCursorPanel;
            this.ShowCursor1 = other.ShowCursor1;
            this.ShowCursor2 = other.ShowCursor2;
            this.ShowCursor3 = other.ShowCursor3;

            this.ShowTable = other.ShowTable;
            this.ShowTable_C1 = other.ShowTable_C1;
            this.ShowTable_C2 = other.ShowTable_C2;
            this.ShowTable_C3 = other.ShowTable_C3;
            this.ShowTable_C2C1 = other.ShowTable_C2C1;
            this.ShowTable_C3C2 = other.ShowTable_C3C2;
            this.ShowTable_C1C3 = other.ShowTable_C1C3;

            this.ShowOperation = other.ShowOperation;
            this.ShowHideSignals = other.ShowHideSignals;
            this.LiveScroll = other.LiveScroll;

            this.RMS = other.RMS;
            this.SnapToSpecialValue = other.SnapToSpecialValue;
            this.HighlightCurrentState = other.HighlightCurrentState;
            this.ShowTimeOnBinary = other.ShowTimeOnBinary;
            this.SelectValue = other.SelectValue;
            this.Precision = other.Precision;

            this.AutoAddTime = other.AutoAddTime;
            this.NumberOfPointInGraph = other.NumberOfPointInGraph;

            this.PeriodForRMS = other.PeriodForRMS;
            this.NumberOfPeriod = other.NumberOfPeriod;

            this.XMin = other.XMin;
            this.XMax = other.XMax;
            this.YMin = other.YMin;
            this.YMax = other.YMax;

            this.DynamicZoom = other.DynamicZoom;

            this.tabControl_SelectedIndex = other.tabControl_SelectedIndex;

            // Each table is cloned through Utilities.Clone with true, so the copy has its own
            // DataTable and adding or removing rows does not touch the source.
            this.DtblCalculated = Utilities.Clone(other.DtblCalculated, true);
            this.DataOfAutoAddTime = Utilities.Clone(other.DataOfAutoAddTime, true);
            this.DataOfAutoAddTime_ForReport = Utilities.Clone(other.DataOfAutoAddTime_ForReport, true);

            this.AllActiveDigitalAll = other.AllActiveDigitalAll;

            // PresentableSignal is rebuilt through Utilities.CloneList rather than sharing the
            // source's outer list.
            this.PresentableSignal = Utilities.CloneList(other.PresentableSignal);

            this.ZedgraphData = new ListSaveAndLoadZedGraphs();
            // Graphs and curves go into new list instances, so adding or removing items in the
            // clone leaves the source lists unchanged.
            this.ZedgraphData.AddRange(Utilities.Clone(other.ZedgraphData));
            this.LineItemAnalogActualValue = new List<SaveAndLoadCurves>();
            this.LineItemAnalogActualValue.AddRange(Utilities.Clone(other.LineItemAnalogActualValue));

            this.ShowActualSignalsInDiagrams = new List<ShowActualSignalsInDiagram>();
            // Each ShowActualSignalsInDiagram item is cloned, so the clone does not share items
            // with the source.
            this.ShowActualSignalsInDiagrams.AddRange(Utilities.Clone(other.ShowActualSignalsInDiagrams));

            this.NumberOfOperation = other.NumberOfOperation;
            if (this.OperationList != null)
                Utilities.DisposeClear(this.OperationList);
            // The operation list is taken from Utilities.Clone of the source list, together with
            // the NumberOfOperation copied just above.
            this.OperationList = Utilities.Clone(other.OperationList);
        }

        ~SaveAndLoadSignalView()
        {

        }

        /// <summary>
        /// Initial Data
        /// </summary>
        private void InitialData()
        {
            // Called by the constructor and by ResetToDefault. It resets every scalar setting and
            // rebuilds PresentableSignal, but it leaves the tables, graphs, curves, diagram list
            // and operations alone.
            this.Tmin = 0;
            this.Tmax = 1;

            this.C1Time = 0;
            this.C2Time = 1;

            this.C3Time = 1;
            this.C4Time = 1;
            this.C5Time = -1;
            this.C6Time = 0;

            this.C1Value = 0;
            this.C2Value = 0;
            this.C3Value = 0;

            this.C4Value = 0;
            this.C5Value = 0;
            this.C6Value = 0;

            this.signalnumber1 = Constants.NoneSignal;
            this.signalnumber2 = Constants.NoneSignal;

            this.signalnumber3 = Constants.NoneSignal;
            this.signalnumber4 = Constants.NoneSignal;
            this.signalnumber5 = Constants.NoneSignal;
            this.signalnumber6 = Constants.NoneSignal;

            this.C1RMS = 0;
            this.C2RMS = 0;
            this.C3RMS = 0;

            this.C4RMS = 0;
            this.C5RMS = 0;
            this.C6RMS = 0;

            this.C1Phase = 0;
            this.C2Phase = 0;
            this.C3Phase = 0;

            this.C4Phase = 0;
            this.C5Phase = 0;
            this.C6Phase = 0;

            this.C1Frequency = 0;
            this.C2Frequency = 0;
            this.C3Frequency = 0;

            this.C4Frequency = 0;
            this.C5Frequency = 0;
            this.C6Frequency = 0;

            this.trackbar1Manual = false;
            this.trackbar2Manual = false;
            this.trackbar3Manual = false;

            // With these defaults ZoomMode is on and pan mode off, and OptimizeAll is on while the
            // Lissajous optimisation starts at None.
            this.ZoomMode = true;

            this.OptimizeAll = true;
            this.OptimizeAllLissajous = LissajousOptimizeTypes.None;

            this.ShowTable = false;
            // By default the cursor table shows cursor 1, cursor 2 and the C2C1 column, and
            // cursors 1 and 2 are visible while cursor 3 is hidden. This matches the two manual
            // trackbar flags that start false.
            this.ShowTable_C1 = true;
            this.ShowTable_C2 = true;
            this.ShowTable_C3 = false;
            this.ShowTable_C2C1 = true;
            this.ShowTable_C3C2 = false;
            this.ShowTable_C1C3 = false;

            this.ShowCursorPanel = false;
            this.ShowCursor1 = true;
            this.ShowCursor2 = true;
            this.ShowCursor3 = false;

            this.ShowOperation = false;
            this.ShowHideSignals = false;
            this.LiveScroll = false;

            this.RMS = false;
            this.SnapToSpecialValue = true;
            this.HighlightCurrentState = false;
            this.ShowTimeOnBinary = true;
            this.SelectValue = false;
            this.Precision = 1;

            this.AutoAddTime = 0;

            this.PeriodForRMS = .02;
            this.NumberOfPeriod = 1;
            // The default point count comes from Constants.NumberOfPointInGraph rather than a
            // literal, so it follows that constant.
            this.NumberOfPointInGraph = Constants.NumberOfPointInGraph;

            this.XMin = 0;
            this.XMax = 10;
            this.YMin = 0;
            this.YMax = 10;

            this.DynamicZoom = true;

            this.AllActiveDigitalAll = false;
            this.tabControl_SelectedIndex = 0;
            // A new outer list is made rather than clearing the old one, so ResetToDefault also
            // drops every flag that was loaded.
            this.PresentableSignal = new List<List<bool>>();
            // One flag list is made per PresentableDiagrams value. Diagram i takes its signal
            // count from the SignalViewDiagrams value at ZgcSignals_Voltage plus i, so the two
            // enums line up from ZgcSignals_Voltage onward. Every flag starts as false.
            for (int i = 0; i < EnumExtentions.Count(typeof(PresentableDiagrams)); i++)
            {
                this.PresentableSignal.Add(new List<bool>());
                var len = Utilities.GetCountSignals((SignalViewDiagrams)(i + (int)SignalViewDiagrams.ZgcSignals_Voltage), 0);
                for (int j = 0; j < len; j++)
                    this.PresentableSignal[i].Add(false);
            }
        }

        /// <summary>
        /// ResetToDefault
        /// </summary>
        public void ResetToDefault()
        {
            // Reset is partial. Scalars and PresentableSignal are rebuilt, diagrams are relabelled
            // in place, graphs are only hidden and operations are re-initialised in place.
            // DtblCalculated and the auto-add tables keep their rows.
            this.InitialData();

            for (int i = 0; i < this.ShowActualSignalsInDiagrams.Count; i++)
            {
                // Each diagram is reset and then given the same labels
                // InitialShowActualSignalsInDiagrams uses. For example, diagram 0 becomes "Trip"
                // in V, diagram 8 becomes "Not Used" in A, and diagram 3 becomes "Not Used" in V
                // with BinaryInput[3] set.
                this.ShowActualSignalsInDiagrams[i].ResetToDefault();
                this.ShowActualSignalsInDiagrams[i].SignalTitle = i == 0 ? "Trip" : "Not Used";
                this.ShowActualSignalsInDiagrams[i].SignalUnit = i == 8 ? "A" : "V";
                // Diagram i marks BinaryInput[i], so each diagram's BinaryInput must hold at least
                // as many entries as there are diagrams.
                this.ShowActualSignalsInDiagrams[i].BinaryInput[i] = true;
            }

            for (int i = 0; i < this.ZedgraphData.Count; i++)
                this.ZedgraphData[i].Visibility = false;


            // This zeroes NumberOfOperation and re-initialises each existing slot. The list keeps
            // its length and its object references.
            this.ResetToDefaultOperationList();

        }
        /// <summary>
        /// Initial Dtbl Calculated
        /// </summary>
        private void InitialDtblCalculated()
        {
            // DtblCalculated, DataOfAutoAddTime and DataOfAutoAddTime_ForReport share this
            // seven-column layout of object columns. AddToDtbl and
            // UpdateRowOfDtblCalculatedByColObject write cells by these names, so a table passed
            // to AddToDtbl must have all seven.
            this.DtblCalculated = new DataTable();

            this.DtblCalculated.Columns.Add(SignalViewCalculatedColumns.colCalculated.ToString(), typeof(Object));
            this.DtblCalculated.Columns.Add(SignalViewCalculatedColumns.colTime.ToString(), typeof(Object));
            this.DtblCalculated.Columns.Add(SignalViewCalculatedColumns.colValueFinal.ToString(), typeof(Object));
            this.DtblCalculated.Columns.Add(SignalViewCalculatedColumns.colSlope.ToString(), typeof(Object));
            this.DtblCalculated.Columns.Add(SignalViewCalculatedColumns.colValueSig1.ToString(), typeof(Object));
            this.DtblCalculated.Columns.Add(SignalViewCalculatedColumns.colValueSig2.ToString(), typeof(Object));
            // colObject holds the whole SaveAndLoadCalculated. GetXml and the sort read only this
            // cell, while the other six cells hold its parts for display.
            this.DtblCalculated.Columns.Add(SignalViewCalculatedColumns.colObject.ToString(), typeof(Object));
        }
        /// <summary>
        /// Initial Data Of AutoAddTime
        /// </summary>
        private void InitialDataOfAutoAddTime()
        {
            // Same layout as DtblCalculated. Rows loaded into this table are never sorted.
            this.DataOfAutoAddTime = new DataTable();

            this.DataOfAutoAddTime.Columns.Add(SignalViewCalculatedColumns.colCalculated.ToString(), typeof(Object));
            this.DataOfAutoAddTime.Columns.Add(SignalViewCalculatedColumns.colTime.ToString(), typeof(Object));
            this.DataOfAutoAddTime.Columns.Add(SignalViewCalculatedColumns.colValueFinal.ToString(), typeof(Object));
            this.DataOfAutoAddTime.Columns.Add(SignalViewCalculatedColumns.colSlope.ToString(), typeof(Object));
            this.DataOfAutoAddTime.Columns.Add(SignalViewCalculatedColumns.colValueSig1.ToString(), typeof(Object));
            this.DataOfAutoAddTime.Columns.Add(SignalViewCalculatedColumns.colValueSig2.ToString(), typeof(Object));
            this.DataOfAutoAddTime.Columns.Add(SignalViewCalculatedColumns.colObject.ToString(), typeof(Object));
        }
        /// <summary>
        /// Initial Data Of AutoAddTime: For Report
        /// </summary>
        private void InitialDataOfAutoAddTime_ForReport()
        {
            // Same layout again. LoadXml never fills this table; it is only created here, cloned
            // by the copy constructor and emptied by Dispose.
            this.DataOfAutoAddTime_ForReport = new DataTable();

            this.DataOfAutoAddTime_ForReport.Columns.Add(SignalViewCalculatedColumns.colCalculated.ToString(), typeof(Object));
            this.DataOfAutoAddTime_ForReport.Columns.Add(SignalViewCalculatedColumns.colTime.ToString(), typeof(Object));
            this.DataOfAutoAddTime_ForReport.Columns.Add(SignalViewCalculatedColumns.colValueFinal.ToString(), typeof(Object));
            this.DataOfAutoAddTime_ForReport.Columns.Add(SignalViewCalculatedColumns.colSlope.ToString(), typeof(Object));
            this.DataOfAutoAddTime_ForReport.Columns.Add(SignalViewCalculatedColumns.colValueSig1.ToString(), typeof(Object));
            this.DataOfAutoAddTime_ForReport.Columns.Add(SignalViewCalculatedColumns.colValueSig2.ToString(), typeof(Object));
            this.DataOfAutoAddTime_ForReport.Columns.Add(SignalViewCalculatedColumns.colObject.ToString(), typeof(Object));
        }
        /// <summary>
        /// Initial LineItemAnalogActualValue
        /// </summary>
        private void InitialLineItemAnalogActualValue()
        {
            // Builds Constants.NumberOFSignalsBeforActualInMainLineItem +
            // Constants.AnalogVoltageOutputCount curves. The leading group draws width-4 circles,
            // and every curve from that count onward draws a width-1 line with no symbol. For
            // example, if the leading count were 2, curves 0 and 1 get circles and curve 2 onward
            // get lines.
            this.LineItemAnalogActualValue = new List<SaveAndLoadCurves>();

            for (int i = 0; i < Constants.NumberOFSignalsBeforActualInMainLineItem + Constants.AnalogVoltageOutputCount; i++)
            {
                // Every curve starts visible with a solid dash style, the system Control colour
                // and SpaceBetweenSymbol of 20. CurveName is "ActualAnalog" followed by the index,
                // such as ActualAnalog0.
                this.LineItemAnalogActualValue.Add(new SaveAndLoadCurves()
                {
                    Visibility = true,
                    LineVisibility = i >= Constants.NumberOFSignalsBeforActualInMainLineItem,
                    symbolType = i >= Constants.NumberOFSignalsBeforActualInMainLineItem ? SymbolType.None : SymbolType.Circle,
                    LineWidth = i >= Constants.NumberOFSignalsBeforActualInMainLineItem ? 1 : 4,
                    dashStyle = DashStyle.Solid,
                    CurveName = "ActualAnalog" + i.ToString(),
                    color = System.Drawing.SystemColors.Control,
                    SpaceBetweenSymbol = 20
                });
            }
        }
        /// <summary>
        /// Initial ShowActualSignalsInDiagrams
        /// </summary>
        private void InitialShowActualSignalsInDiagrams()
        {
            // Creates Constants.CountActualBinary diagrams with the same labels that
            // ResetToDefault applies. Diagram 0 is titled "Trip", diagram 8 uses unit "A", and
            // diagram i sets BinaryInput[i].
            this.ShowActualSignalsInDiagrams = new List<ShowActualSignalsInDiagram>();
            for (int i = 0; i < Constants.CountActualBinary; i++)
            {
                this.ShowActualSignalsInDiagrams.Add(new ShowActualSignalsInDiagram());

                this.ShowActualSignalsInDiagrams[i].SignalTitle = i == 0 ? "Trip" : "Not Used";
                this.ShowActualSignalsInDiagrams[i].SignalUnit = i == 8 ? "A" : "V";
                this.ShowActualSignalsInDiagrams[i].BinaryInput[i] = true;
            }
        }
        /// <summary>
        /// Initial OperationList
        /// </summary>
        private void InitialOperationList()
        {
            // One parameter object per slot, each given its index. Code that indexes OperationList
            // relies on the full length being present from construction on.
            this.OperationList = new List<SaveAndLoadOperationParameters>();

            for (int Number = 0; Number < Constants.MaxNumberOfOperation; Number++)
            {
                this.OperationList.Add(new SaveAndLoadOperationParameters(this.GlobalSetting, this.XRioData, Number));
            }
        }
        /// <summary>
        /// ResetToDefaul tOperationList
        /// </summary>
        public void ResetToDefaultOperationList()
        {
            // Slots are re-initialised in place with their own index rather than replaced, so
            // references held elsewhere to these objects stay attached to the list.
            this.NumberOfOperation = 0;
            for (int Number = 0; Number < this.OperationList.Count; Number++)
            {
                this.OperationList[Number].InitialValueOfOperationParameters(Number);
            }
        }

        #endregion

        #region AddToDtbl

        /// <summary>
        /// Add To Dtbl
        /// </summary>
        public void AddToDtbl(DataTable dt, bool sort, CalculatedTypes calculated, double time, double valueFinal, double slope, double valueSig1, double valueSig2)
        {
            // A new SaveAndLoadCalculated is made for every row, so a row never shares its object
            // with the one passed in by LoadXml. Time and the four values are set through their
            // Value members.
            SaveAndLoadCalculated cls = new SaveAndLoadCalculated(this.GlobalSetting, this.XRioData);
            cls.Calculated = calculated;
            cls.Time.Value = time;
            cls.ValueFinal.Value = valueFinal;
            cls.ValueSlope.Value = slope;
            cls.ValueSig1.Value = valueSig1;
            cls.ValueSig2.Value = valueSig2;

            // NewRow takes its columns from dt, so dt must have the seven
            // SignalViewCalculatedColumns columns or the named assignments below throw.
            DataRow row = dt.NewRow();
            row[SignalViewCalculatedColumns.colCalculated.ToString()] = cls.Calculated;
            row[SignalViewCalculatedColumns.colTime.ToString()] = cls.Time;
            row[SignalViewCalculatedColumns.colValueFinal.ToString()] = cls.ValueFinal;
            row[SignalViewCalculatedColumns.colSlope.ToString()] = cls.ValueSlope;
            row[SignalViewCalculatedColumns.colValueSig1.ToString()] = cls.ValueSig1;
            row[SignalViewCalculatedColumns.colValueSig2.ToString()] = cls.ValueSig2;
            row[SignalViewCalculatedColumns.colObject.ToString()] = cls;
            dt.Rows.Add(row);

            // Sorting always orders DtblCalculated, whichever table dt is. LoadXml passes true
            // only when dt is DtblCalculated.
            if (sort)
                this.SortDtblCalculatedByTime();
        }
        /// <summary>
        /// RemoveAt
        /// </summary>
        public bool RemoveAtDtblCalculated(int rowIndex)
        {
            // Returns false without touching the table for -1 or an index at or past the end. For
            // example, with 3 rows, index 3 returns false and index 2 removes the last row.
            if (rowIndex != -1 && rowIndex < this.DtblCalculated.Rows.Count)
            {
                Utilities.DisposeRemoveAt(this.DtblCalculated.Rows, rowIndex);

                return true;
            }

            return false;
        }

        /// <summary>
        /// SortDtblCalculatedByTime
        /// </summary>
        public void SortDtblCalculatedByTime()
        {
            // Exchange sort: each pair (i, j) with i < j is swapped when row i has the larger
            // time, so rows end in ascending time. Times 5, 2, 3 go to 2, 5, 3 and then 2, 3, 5.
            // Equal times are never swapped, and a row whose colObject is not a
            // SaveAndLoadCalculated makes c1 or c2 null and throws.
            for (int i = 0; i < this.DtblCalculated.Rows.Count - 1; i++)
            {
                for (int j = i + 1; j < this.DtblCalculated.Rows.Count; j++)
                {
                    SaveAndLoadCalculated c1 = (this.DtblCalculated.Rows[i][SignalViewCalculatedColumns.colObject.ToString()] as SaveAndLoadCalculated);
                    SaveAndLoadCalculated c2 = (this.DtblCalculated.Rows[j][SignalViewCalculatedColumns.colObject.ToString()] as SaveAndLoadCalculated);

                    if (c1.Time.Value > c2.Time.Value)
                    {
                        // The swap goes through clones, so after a swap each row holds a new
                        // object. A reference kept from before the sort no longer points at an
                        // object in the table.
                        SaveAndLoadCalculated tmp1 = (SaveAndLoadCalculated)c1.Clone();
                        c1 = (SaveAndLoadCalculated)c2.Clone();
                        c2 = (SaveAndLoadCalculated)tmp1.Clone();

                        // All seven cells of both rows are rewritten from the swapped objects, so
                        // the display cells stay consistent with colObject.
                        this.UpdateRowOfDtblCalculatedByColObject(i, c1);
                        this.UpdateRowOfDtblCalculatedByColObject(j, c2);
                    }
                }
            }
        }
        /// <summary>
        /// UpdateRowOfDtblCalculatedByColObject
        /// </summary>
        private void UpdateRowOfDtblCalculatedByColObject(int index, SaveAndLoadCalculated data)
        {
            // The index must point at an existing row of DtblCalculated. This helper only writes
            // that table.
            this.DtblCalculated.Rows[index][SignalViewCalculatedColumns.colCalculated.ToString()] = data.Calculated;
            this.DtblCalculated.Rows[index][SignalViewCalculatedColumns.colTime.ToString()] = data.Time;
            this.DtblCalculated.Rows[index][SignalViewCalculatedColumns.colValueFinal.ToString()] = data.ValueFinal;
            this.DtblCalculated.Rows[index][SignalViewCalculatedColumns.colSlope.ToString()] = data.ValueSlope;
            this.DtblCalculated.Rows[index][SignalViewCalculatedColumns.colValueSig1.ToString()] = data.ValueSig1;
            this.DtblCalculated.Rows[index][SignalViewCalculatedColumns.colValueSig2.ToString()] = data.ValueSig2;
            this.DtblCalculated.Rows[index][SignalViewCalculatedColumns.colObject.ToString()] = data;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Every step runs inside one try, and any exception is swallowed; the steps after a
            // failing one do not run.
            try
            {
                // ZedgraphData, DtblCursor and the three tables are only emptied and stay usable
                // afterwards. ShowActualSignalsInDiagrams and OperationList are set to null, so
                // GetXml, IsLissajous and ResetToDefault throw on a disposed object.
                if (this.ZedgraphData != null)
                    Utilities.DisposeClear(this.ZedgraphData);
                // DtblCursor is never created by this class, so it is only cleared if a caller has
                // assigned it.
                if (this.DtblCursor != null && this.DtblCursor.Rows != null)
                    Utilities.DisposeClear(this.DtblCursor.Rows);
                this.ErrorWarnings?.Clear();
                if (this.DtblCalculated != null && this.DtblCalculated.Rows != null)
                    Utilities.DisposeClear(this.DtblCalculated.Rows);
                if (this.DataOfAutoAddTime != null && this.DataOfAutoAddTime.Rows != null)
                    Utilities.DisposeClear(this.DataOfAutoAddTime.Rows);
                if (this.DataOfAutoAddTime_ForReport != null && this.DataOfAutoAddTime_ForReport.Rows != null)
                    Utilities.DisposeClear(this.DataOfAutoAddTime_ForReport.Rows);
                if (this.ShowActualSignalsInDiagrams != null)
                    Utilities.DisposeClear(this.ShowActualSignalsInDiagrams);
                this.ShowActualSignalsInDiagrams = null;
                // The null checks let a second Dispose call skip the lists that the first call
                // already set to null.
                if (this.OperationList != null)
                    Utilities.DisposeClear(this.OperationList);
                this.OperationList = null;
            }
            catch
            {

            }
        }

        #endregion

        #region Clone

        /// <summary>
        /// Clone
        /// </summary>
        public object Clone()
        {
            // The clone goes through the copy constructor, so the diagram items are copied and
            // DtblCursor is not copied.
            return new SaveAndLoadSignalView(this);
        }

        #endregion
    }
}

#endregion
