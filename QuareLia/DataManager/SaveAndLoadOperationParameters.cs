/*
 * Holds the settings of one calculated signal and moves them to and from XML: mode and option
 * values, a list of per-signal settings, a ZedGraph curve, and a DataTable whose rows carry
 * SaveAndLoadOperationByDry objects. The main constructor stores GlobalSetting and XRioData first,
 * then calls InitialValueOfOperationParameters, which fills defaults, builds Signals and creates
 * the table with one default row. GetXml asks each nested signal and table object for its own XML,
 * and LoadXml rebuilds them the same way, collecting problems in ErrorWarnings instead of
 * throwing. The copy constructor behind Clone rebuilds the signal list and the table from the
 * source.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.DataManager
{
    public partial class SaveAndLoadOperationParameters : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region XML implementation

        /// <summary>
        /// Writes the mode and option fields, then NumberOfSignal, then every entry of Signals
        /// nested under one "Signals" element, then the object of every DtblOperationByDryValue
        /// row nested under one "DtblOperationByDryValue" element. The forReport flag is not
        /// used.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            // The root name must be the class name, because LoadXml compares it with
            // nameof(SaveAndLoadOperationParameters) and rejects anything else with an "Invalid
            // element" warning.
            var xElem = new XElement(XName.Get("SaveAndLoadOperationParameters"));

            // Enums are written as their member names so LoadXml can read them back with
            // Enum.Parse; bools and doubles are written as text for Utilities.ParseBool and
            // ParseDouble.
            xElem.Add(new XElement(XName.Get("OperationMode"), OperationMode));
            xElem.Add(new XElement(XName.Get("OperationType"), OperationType));
            xElem.Add(new XElement(XName.Get("AllStateLissajous"), AllStateLissajous));
            xElem.Add(new XElement(XName.Get("CurrentCorrection"), CurrentCorrection));
            xElem.Add(new XElement(XName.Get("StateNoLissajous"), StateNoLissajous));
            xElem.Add(new XElement(XName.Get("CalculateKneePoint"), CalculateKneePoint));
            xElem.Add(new XElement(XName.Get("StartVoltage"), StartVoltage));
            xElem.Add(new XElement(XName.Get("Percent"), Percent));
            xElem.Add(new XElement(XName.Get("WindingTurn"), WindingTurn));
            xElem.Add(new XElement(XName.Get("ShowPointOfLissajous"), ShowPointOfLissajous));
            xElem.Add(new XElement(XName.Get("AdvancedOperation"), AdvancedOperation));
            xElem.Add(new XElement(XName.Get("OperationGraph_Title"), OperationGraph_Title));
            xElem.Add(new XElement(XName.Get("RCT"), RCT));

            xElem.Add(new XElement(XName.Get("NumberOfSignal"), NumberOfSignal));

            // Each entry becomes its own SaveAndLoadOperationSignals child; an empty list still
            // writes an empty Signals element.
            xElem.Add(new XElement(XName.Get("Signals"),
                from signal in Signals
                select signal.GetXml()));

            // Only the object held in colObject is written, not the C1-C8 columns; on load
            // AddToDtbl fills those columns again from the loaded object.
            xElem.Add(new XElement(XName.Get("DtblOperationByDryValue"),
                from DataRow row in DtblOperationByDryValue.Rows
                select (row[nameof(SignalViewByDryValueColumns.colObject)] as SaveAndLoadOperationByDry).GetXml()));

            return xElem;
        }

        /// <summary>
        /// Reads each child element by local name into the matching property, and properties whose
        /// element is absent keep their current value. A root with another name adds one "Invalid
        /// element" warning and loads nothing. Any exception inside, such as Enum.Parse meeting an
        /// unknown name or a child node that is not an element, is caught and adds the same
        /// warning. Reading then stops, and everything set before it stays set.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            const string currentElement = nameof(SaveAndLoadOperationParameters);
            try
            {
                // The string converts implicitly to an XName without a namespace, so a namespaced
                // root counts as invalid.
                if (xElement.Name == currentElement)
                {
                    foreach (var subNode in xElement.Nodes())
                    {
                        var element = subNode as XElement;
                        switch (element.Name.LocalName)
                        {
                            case "OperationMode":
                                // Enum.Parse is case-sensitive and throws on a name it does not
                                // know, which ends the whole load through the catch below.
                                OperationMode = (SignalViewOperationMode)Enum.Parse(typeof(SignalViewOperationMode), element.Value);
                                break;
                            case "OperationType":
                                OperationType = (SignalViewOperation)Enum.Parse(typeof(SignalViewOperation), element.Value);
                                break;
                            // These flat names with a 1 or 2 suffix go into Signals[0] and
                            // Signals[1]; GetXml never writes them and uses the nested Signals
                            // element instead. Signals must already hold at least two entries
                            // here, or the index throws and the catch stops the load.
                            case "Operation_Signal1":
                                Signals[0].Operation_Signal = element.Value;
                                break;
                            case "Operation_Signal2":
                                Signals[1].Operation_Signal = element.Value;
                                break;
                            case "AllStateLissajous":
                                AllStateLissajous = Utilities.ParseBool(element, currentElement, ErrorWarnings);
                                break;
                            case "CurrentCorrection":
                                CurrentCorrection = Utilities.ParseBool(element, currentElement, ErrorWarnings);
                                break;
                            case "StateNoLissajous":
                                // The value is parsed as a double and cast, so the fraction is
                                // truncated: "2.7" gives 2.
                                StateNoLissajous = (int)Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "Coef1":
                                Signals[0].Coef = Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "Coef2":
                                Signals[1].Coef = Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "UnitCoef1":
                                Signals[0].UnitCoef = element.Value;
                                break;
                            case "UnitCoef2":
                                Signals[1].UnitCoef = element.Value;
                                break;
                            case "NameSignal1":
                                Signals[0].NameSignal = element.Value;
                                break;
                            case "NameSignal2":
                                Signals[1].NameSignal = element.Value;
                                break;
                            case "CalculateKneePoint":
                                CalculateKneePoint = Utilities.ParseBool(element, currentElement, ErrorWarnings);
                                break;
                            case "StartVoltage":
                                StartVoltage = Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "Percent":
                                Percent = Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "WindingTurn":
                                WindingTurn = (int)Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "ShowPointOfLissajous":
                                ShowPointOfLissajous = Utilities.ParseBool(element, currentElement, ErrorWarnings);
                                break;
                            case "AdvancedSignal1":
                                Signals[0].AdvancedSignal = Utilities.ParseBool(element, currentElement, ErrorWarnings);
                                break;
                            case "AdvancedSignal2":
                                Signals[1].AdvancedSignal = Utilities.ParseBool(element, currentElement, ErrorWarnings);
                                break;
                            case "AdvancedOperation":
                                AdvancedOperation = Utilities.ParseBool(element, currentElement, ErrorWarnings);
                                break;
                            case "OperationGraph_Title":
                                OperationGraph_Title = element.Value;
                                break;
                            case "RCT":
                                RCT = Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;                         
                            case "Operation_Signal_Analog1":
                                Signals[0].Operation_Signal_Analog = (int)Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "Operation_Signal_Analog2":
                                Signals[1].Operation_Signal_Analog = (int)Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "Operation_Signal_Digital1":
                                Signals[0].Operation_Signal_Digital = (int)Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "Operation_Signal_Digital2":
                                Signals[1].Operation_Signal_Digital = (int)Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "Operation_CalcType1":
                                Signals[0].Operation_CalcType = (SignalViewCalculateType)Enum.Parse(typeof(SignalViewCalculateType), element.Value);
                                break;
                            case "Operation_CalcType2":
                                Signals[1].Operation_CalcType = (SignalViewCalculateType)Enum.Parse(typeof(SignalViewCalculateType), element.Value);
                                break;
                            case "NumberOfSignal":
                                NumberOfSignal = (NumberOfSignalForCalculated)Enum.Parse(typeof(NumberOfSignalForCalculated), element.Value);
                                break;
                            // The whole list is replaced with one entry per child element, so its
                            // length follows the XML rather than
                            // Constants.MaximumNumberOfSignalInOperation. A flat element such as
                            // Coef1 that comes after this element then overwrites the first two
                            // reloaded entries.
                            case "Signals":
                                Utilities.DisposeClear(Signals); //remove previously loaded values if exist
                                foreach (var item in element.Elements())
                                {
                                    var signal = new SaveAndLoadOperationSignals();
                                    signal.LoadXml(item);
                                    Signals.Add(signal);
                                }
                                break;
                            case "DtblOperationByDryValue":
                                Utilities.DisposeClear(DtblOperationByDryValue.Rows); //remove previously loaded values if exist
                                // Only children named SaveAndLoadOperationByDry are read; other
                                // children of this element are skipped without a warning.
                                var OperationByDry = element.Elements(XName.Get("SaveAndLoadOperationByDry")).ToList();
                                for (int i = 0; i < OperationByDry.Count; i++)
                                {
                                    // Each object is built with this instance's GlobalSetting and
                                    // XRioData, so these must be set before LoadXml runs.
                                    var operationDry = new SaveAndLoadOperationByDry(GlobalSetting, XRioData);
                                    operationDry.LoadXml(OperationByDry[i]);
                                    AddToDtbl(operationDry);
                                }
                                break;
                            default:
                                // An unrecognised name is only a warning, and reading goes on with
                                // the next child.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", currentElement, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", currentElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement arrives here through the exception at the name check, which is
                // why the null tests report an empty name and path instead of throwing again.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", currentElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        #endregion

        #region Implementation of IErrorWarningProvider

        /// <summary>
        /// Returns a new list so callers cannot add or remove entries in ErrorWarnings; the
        /// ErrorWarning objects themselves are shared.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        #endregion

        /// <summary>
        /// GlobalSetting and XRioData are assigned before the defaults are filled, because
        /// InitialValueOfOperationParameters passes them to the default SaveAndLoadOperationByDry
        /// row. The index sets the curve label and title.
        /// </summary>
        public SaveAndLoadOperationParameters(GlobalSetting globalSetting, XRioDataContainer xRioData, int index)
        {
            GlobalSetting = globalSetting;
            XRioData = xRioData;
            InitialValueOfOperationParameters(index);
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the scalar settings and builds new collections; CalculatedSignal is cloned
        /// through ZedGraph, so the copy has its own curve.
        /// </summary>
        public SaveAndLoadOperationParameters(SaveAndLoadOperationParameters other)
        {
            OperationMode = other.OperationMode;
            OperationType = other.OperationType;
            AllStateLissajous = other.AllStateLissajous;
            CurrentCorrection = other.CurrentCorrection;
            StateNoLissajous = other.StateNoLissajous;
            CalculateKneePoint = other.CalculateKneePoint;
            StartVoltage = other.StartVoltage;
            Percent = other.Percent;
            WindingTurn = other.WindingTurn;
            ShowPointOfLissajous = other.ShowPointOfLissajous;
            AdvancedOperation = other.AdvancedOperation;
            OperationGraph_Title = other.OperationGraph_Title;
            RCT = other.RCT;
            CalculatedSignal = other.CalculatedSignal.Clone();
            NumberOfSignal = other.NumberOfSignal;
            Signals = new List<SaveAndLoadOperationSignals>(Utilities.Clone(other.Signals));
            InitialDtblOperationByDryValue();
            // Only the first row of the source table is carried over, cloned and added as the
            // single row of the new table. The source table must hold at least one row, or Rows[0]
            // throws.
            AddToDtbl((SaveAndLoadOperationByDry)(other.DtblOperationByDryValue.Rows[0][nameof(SignalViewByDryValueColumns.colObject)] as SaveAndLoadOperationByDry).Clone());
            // The new list holds the same ErrorWarning objects as the source.
            ErrorWarnings = new List<ErrorWarning>(other.ErrorWarnings);
        }
        /// <summary>
        /// Passed to the Utilities parse helpers during LoadXml and filled by it; read through
        /// GetErrors and emptied by ClearErrors.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        public XRioDataContainer XRioData { get; set; }
        public SignalViewOperationMode OperationMode { get; set; }
        public SignalViewOperation OperationType { get; set; }
        public bool AllStateLissajous { get; set; }
        public int StateNoLissajous { get; set; }
        public bool CurrentCorrection { get; set; }
        public bool CalculateKneePoint { get; set; }
        public double StartVoltage { get; set; }
        public double Percent { get; set; }
        public int WindingTurn { get; set; }
        public bool ShowPointOfLissajous { get; set; }
        public bool AdvancedOperation { get; set; }
        public string OperationGraph_Title { get; set; }
        public double RCT { get; set; }
        /// <summary>
        /// The curve of the calculated signal.
        /// </summary>
        public LineItem CalculatedSignal { get; set; }
        public NumberOfSignalForCalculated NumberOfSignal { get; set; }
        /// <summary>
        /// Holds Constants.MaximumNumberOfSignalInOperation default entries after construction;
        /// loading a Signals element changes the count to match the XML.
        /// </summary>
        public List<SaveAndLoadOperationSignals> Signals { get; set; }
        /// <summary>
        /// Each row keeps C1-C8 values in its first eight columns and the SaveAndLoadOperationByDry
        /// object in colObject, and GetXml and the copy constructor read that object back.
        /// </summary>
        public DataTable DtblOperationByDryValue { get; set; }

        /// <summary>
        /// Resets every setting, the signal list and the table to defaults. The index is zero-based
        /// and shown one-based with two digits: index 0 gives "Calculated 01", and index 9 gives
        /// "Calculated 10".
        /// </summary>
        public void InitialValueOfOperationParameters(int index)
        {
            OperationMode = SignalViewOperationMode.BySignal;

            OperationType = SignalViewOperation.None;

            AllStateLissajous = true;
            CurrentCorrection = false;
            StateNoLissajous = 1;

            CalculateKneePoint = false;
            StartVoltage = 3;
            Percent = 50;
            WindingTurn = 1000;
            ShowPointOfLissajous = false;
            AdvancedOperation = false;
            OperationGraph_Title = "Calculated " + (index + 1).ToString("00");
            RCT = 0; 
            CalculatedSignal = new LineItem("Calculated " + (index + 1).ToString("00"));
            // The tag has no space, unlike the label, so index 0 gives "Calculated01".
            CalculatedSignal.Tag = "Calculated" + (index + 1).ToString("00");
            CalculatedSignal.Line.Color = System.Drawing.Color.Red;
            CalculatedSignal.Symbol.Type = SymbolType.None;
            NumberOfSignal = NumberOfSignalForCalculated._2;
            InitialValueOfOperationSignals();
            InitialDtblOperationByDryValue();
            // The table starts with one default row, so Rows[0] in the copy constructor has a row
            // to read.
            AddToDtbl(new SaveAndLoadOperationByDry(GlobalSetting, XRioData));
        }

        public void InitialValueOfOperationSignals()
        {
            Signals = new List<SaveAndLoadOperationSignals>();
            for (int i = 0; i < Constants.MaximumNumberOfSignalInOperation; i++)
            {
                Signals.Add(new SaveAndLoadOperationSignals());
            }
        }

        /// <summary>
        /// In BySignal mode with the flag false, the result is true only if OperationType is not
        /// None and each of the first (int)NumberOfSignal signals has a signal other than
        /// Constants.NoneSignal. With the flag true, the result is true only if OperationType is
        /// None and each of those signals is NoneSignal. Every other mode returns true.
        /// </summary>
        public bool HaveOperationSignal(bool ifHaveOperationTypeOr1Signal = false)
        {
            if (OperationMode == SignalViewOperationMode.BySignal)
            {
                bool conditionForCheck = ifHaveOperationTypeOr1Signal ? OperationType == SignalViewOperation.None : OperationType != SignalViewOperation.None;
                // The loop stops as soon as the running condition turns false, so the remaining
                // signals are not checked.
                for (int i = 0; i < (int)NumberOfSignal && conditionForCheck; i++)
                {
                    conditionForCheck &= ifHaveOperationTypeOr1Signal ? Signals[i].Operation_Signal == Constants.NoneSignal : Signals[i].Operation_Signal != Constants.NoneSignal;
                }
                return conditionForCheck;
            }
            return true;
        }

        /// <summary>
        /// Create DataTable for save C1-C8 and Parameter for class SaveAndLoadOperationByDry
        /// </summary>
        private void InitialDtblOperationByDryValue()
        {
            // All nine columns are typed object, so a row can hold the coefficient values and the
            // object itself without conversion.
            DtblOperationByDryValue = new DataTable();
            DtblOperationByDryValue.Columns.Add(nameof(SignalViewByDryValueColumns.colC1), typeof(object));
            DtblOperationByDryValue.Columns.Add(nameof(SignalViewByDryValueColumns.colC2), typeof(object));
            DtblOperationByDryValue.Columns.Add(nameof(SignalViewByDryValueColumns.colC3), typeof(object));
            DtblOperationByDryValue.Columns.Add(nameof(SignalViewByDryValueColumns.colC4), typeof(object));
            DtblOperationByDryValue.Columns.Add(nameof(SignalViewByDryValueColumns.colC5), typeof(object));
            DtblOperationByDryValue.Columns.Add(nameof(SignalViewByDryValueColumns.colC6), typeof(object));
            DtblOperationByDryValue.Columns.Add(nameof(SignalViewByDryValueColumns.colC7), typeof(object));
            DtblOperationByDryValue.Columns.Add(nameof(SignalViewByDryValueColumns.colC8), typeof(object));
            DtblOperationByDryValue.Columns.Add(nameof(SignalViewByDryValueColumns.colObject), typeof(object));
        }

        /// <summary>
        /// Add DataRow to DtblOperationByDryValue
        /// </summary>
        public void AddToDtbl(SaveAndLoadOperationByDry data)
        {
            // Copies the eight coefficients into their columns and stores the object itself in
            // colObject, the column GetXml serialises.
            var row = DtblOperationByDryValue.NewRow();
            row[nameof(SignalViewByDryValueColumns.colC1)] =  data.C1_Coe;
            row[nameof(SignalViewByDryValueColumns.colC2)] =  data.C2_Coe;
            row[nameof(SignalViewByDryValueColumns.colC3)] =  data.C3_Coe;
            row[nameof(SignalViewByDryValueColumns.colC4)] =  data.C4_Coe;
            row[nameof(SignalViewByDryValueColumns.colC5)] =  data.C5_Coe;
            row[nameof(SignalViewByDryValueColumns.colC6)] =  data.C6_Coe;
            row[nameof(SignalViewByDryValueColumns.colC7)] =  data.C7_Coe;
            row[nameof(SignalViewByDryValueColumns.colC8)] =  data.C8_Coe;
            row[nameof(SignalViewByDryValueColumns.colObject)] =  data;
            DtblOperationByDryValue.Rows.Add(row);
        }

        /// <summary>
        /// Goes through the copy constructor, so the clone gets new lists and a new table.
        /// </summary>
        public object Clone()
        {
            return new SaveAndLoadOperationParameters(this);
        }

        public void Dispose()
        {
            
        }
    }
}
