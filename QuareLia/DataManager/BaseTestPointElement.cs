using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Test point Element
    /// </summary>
    public partial class BaseTestPointElement : IDisposable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Test Point state (Succesfull , fail ...) based on Test type
        /// </summary>
        public TestState State { get { return state; } set { state = value; StateContent.SText = value.GetDescription(); } }
        private TestState state;
        /// <summary>
        /// State string StateContent.SText
        /// <para>Visible : When test run is !=Idle</para>
        /// <para>Previous name: TXT</para>
        /// <para>Read only</para>
        /// </summary>
        [ComponentModel.PropertyDescription("Assessment", "", "")]
        public Arithmetic.Content StateContent { get; set; }
        /// <summary>
        /// Test point element label
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// Test point graphic (ZedGraph curve with one point at Position)
        /// </summary>
        public LineItem LineItem { get; set; }
        /// <summary>
        /// Second graphic of the test point (e.g. the pick-up/drop-off or test range curve)
        /// </summary>
        public LineItem LineItem2 { get; set; }
        /// <summary>
        /// Graphic of the directional point of overcurrent test points (test current at the
        /// directional angle)
        /// </summary>
        public LineItem DirectionalLineItem { get; set; }
        /// <summary>
        /// Test point graphic is visible or not (to be selected or not)
        /// </summary>
        public virtual bool IsVisible { get { return LineItem.IsVisible; } set { LineItem.IsVisible = value; } }
        /// <summary>
        /// user tag of test , Specific text which entered by user or script   
        /// </summary>
        [ComponentModel.PropertyDescription("Comment", "", "")]
        public Arithmetic.Content UserComment { get; set; }
        /// <summary>
        /// Test point type , visible if Spreadsheet or Overreach opened
        /// </summary>
        public TestTypes TestType { get; set; }
        /// <summary>
        /// Fault type of test point
        /// </summary>
        public int FaultType
        {
            get { return faultType; }
            set
            {
                // The hook runs only on a real change. Setting the same fault type again,
                // including 0 in the constructor, does not call it.
                if (faultType != value)
                {
                    faultType = value;
                    OnFaultTypeValueChanged();
                }
            }
        }

        protected virtual void OnFaultTypeValueChanged()
        {
        }

        private int faultType;
        /// <summary>
        /// Test point Nominal output visible in every type of test
        /// <para>Previouse Name :TNom</para>
        /// </summary>
        [ComponentModel.PropertyDescription("OutputNom", "", "")]
        public Arithmetic.Content OutputNom { get; set; }
        /// <summary>
        /// Test point Minimum output visible in every type of test
        /// <para>Previouse Name :TMin</para>
        /// </summary>
        [ComponentModel.PropertyDescription("OutputMin", "", "")]
        public Arithmetic.Content OutputMin { get; set; }
        /// <summary>
        /// Test point Maximum output visible in every type of test
        /// <para>Previouse Name :TMax</para>
        /// </summary>
        [ComponentModel.PropertyDescription("OutputMax", "", "")]
        public Arithmetic.Content OutputMax { get; set; }
        /// <summary>
        /// Test point Actual output visible in every type of test
        /// <para>Previouse Name :TAct</para>
        /// </summary>
        [ComponentModel.PropertyDescription("OutputAct", "", "")]
        public Arithmetic.Content OutputAct { get; set; }
        /// <summary>
        /// Test point Deviation visible in every type of test
        /// </summary>
        [ComponentModel.PropertyDescription("Dev", "", "")]
        public Arithmetic.Content Dev { get; set; }
        /// <summary>
        /// Test point Deviation_Sec visible in every type of test
        /// </summary>
        [ComponentModel.PropertyDescription("Dev_Sec", "", "")]
        public Arithmetic.Content Dev_Sec { get; set; }
        /// <summary>
        /// Test point index , 
        /// <para> 
        /// For OverReach and Spreadsheet : Row of this test point in table
        /// </para>
        /// For polygon : no usage
        /// </summary>
        public int TestIndex { get; set; }
        /// <summary>
        /// Zone index when test point belongs to Overreach
        /// <para> 
        /// Polygon Zone always around the test , therefore ,for Polygon test always have 0 Zone Index
        /// </para>
        /// For Distance tests this zone is: Reach index Zone
        /// </summary>
        public int ZoneIndex { get; set; }
        /// <summary>
        /// It calculated during the binary test to know the direction line or faultInceptionTime existed or not
        /// <para>test type : only Locate</para>
        /// </summary>
        public double FaultInceptionAngle { get; set; }

        /// <summary>
        /// Test point Comment visible in every type of test
        /// </summary>
        [ComponentModel.PropertyDescription("Comment", "", "")]
        public string Comment { get; set; }
        /// <summary>
        /// Position of test point , 
        /// It X of this is Resistance of test point and Y of this is Reactance
        /// </summary>
        public PointPair Position
        {
            get { return position; }
            set
            {
                // Rounding both sides to 4 decimals means a move smaller than that is ignored, so
                // tiny float noise does not refresh the chart or raise PositionValueChanged.
                if (position == null || ((Complex)position).Round(4) != ((Complex)value).Round(4))
                {
                    // The incoming point is cloned, so later edits to the caller's PointPair do
                    // not move this test point.
                    position = value.Clone();
                    // A LineItem with no points gets only the stored position, with no chart
                    // update and no change event. The constructor adds one point before the first
                    // Position is set, so that first set goes through.
                    if (LineItem.Points.Count == 0)
                        return;

                    // The chart marker is point 0 of LineItem; X is resistance and Y is reactance,
                    // the same as Position.
                    LineItem.Points[0].X = position.X;
                    LineItem.Points[0].Y = position.Y;
                    OnPositionValueChanged();
                }
            }
        }
        public event EventHandler PositionValueChanged;
        public void OnPositionValueChanged()
        {
            if (PositionValueChanged != null)
                PositionValueChanged(this, new EventArgs());
            // The label is refreshed even when no handler is attached, because it shows the
            // position text.
            RefreshLabel();
        }

        private PointPair position;

        /// <summary>
        /// Refresh the test point label 
        /// </summary>
        public void RefreshLabel()
        {
            if (LineItem != null)
            {
                // Label is used as the format text itself, so a brace inside Label makes
                // string.Format throw.
                LineItem.Label.Text = string.Format(Label + " {0}", ToString());
            }
        }
        /// <summary>
        /// Test point Nominal output Double property .
        /// </summary>
        public double OutputNomDouble { get { return OutputNom.Value; } set { OutputNom.Value = value; } }
        /// <summary>
        /// Test point Minimum output Double property .
        /// </summary>
        public double OutputMinDouble { get { return OutputMin.Value; } set { OutputMin.Value = value; } }
        /// <summary>
        /// Test point Maximum output Double property .
        /// </summary>
        public double OutputMaxDouble { get { return OutputMax.Value; } set { OutputMax.Value = value; } }
        /// <summary>
        /// Test point Actual output Double property .
        /// </summary>
        public double OutputActDouble { get { return OutputAct.Value; } set { OutputAct.Value = value; } }
        /// <summary>
        /// Test point information
        /// </summary>
        public TestInfo TestInfo { get; set; }
        /// <summary>
        /// Remove Visualpart of test point from ZedGRaph instance
        /// </summary>
        public virtual void RemoveGraphic()
        {
            // LineItem is set to null after removal, so IsVisible, Position and RefreshLabel need
            // to be handled with care once the graphic is gone. RefreshLabel checks for null;
            // IsVisible and Position do not.
            LineItem?.Remove();
            LineItem = null;
        }
        /// <summary>
        /// Test point information by point and reults data
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Position.ToString();
        }
        /// <summary>
        /// Refresh LineItem need to be overriden in every derivied class
        /// </summary>
        public virtual void RefreshLineItem()
        {
            // The base class has no chart shape to build, so any derived class that is refreshed
            // must override this.
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Refresh LineItem need to be overriden in every derivied class
        /// </summary>
        public virtual void CorrectLineItem()
        {
        }
        /// <summary>
        /// Release all variables of test point
        /// </summary>
        public virtual void Dispose()
        {
            // Every exception is swallowed, so a failure in one Dispose call skips the rest of the
            // releases with no report.
            try
            {
                RemoveGraphic();
                // StateContent is not null-checked and OutputNom is disposed but not set to null,
                // unlike the other outputs.
                StateContent.Dispose();
                OutputNom?.Dispose();
                OutputMin?.Dispose();
                OutputMin = null;
                OutputMax?.Dispose();
                OutputMax = null;
                OutputAct?.Dispose();
                OutputAct = null;
                TestInfo?.Dispose();
                TestInfo = null;
                XRioData = null;
                HardwareData = null;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Get properties of test point as XML element
        /// </summary>
        public virtual XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("BaseTestPointElement"));
            element.Add(new XElement(XName.Get("Dev"), Dev.GetXml()));
            element.Add(new XElement(XName.Get("Dev_Sec"), Dev_Sec.GetXml()));
            element.Add(new XElement(XName.Get("FaultType"), FaultType));
            element.Add(new XElement(XName.Get("IsVisible"), IsVisible));
            element.Add(new XElement(XName.Get("Label"), Label));
            // Position is written through a Complex cast with Real as X and Imaginary as Y;
            // LoadXml reads it back the same way.
            element.Add(new XElement(XName.Get("Position"), ((Complex)Position).GetXml()));
            element.Add(new XElement(XName.Get("State"), State));
            element.Add(new XElement(XName.Get("TestIndex"), TestIndex));
            element.Add(new XElement(XName.Get("TestType"), TestType));
            // Only the double values of the outputs are written, not their text mode. LoadXml
            // rebuilds the text mode from State.
            element.Add(new XElement(XName.Get("OutputAct"), OutputActDouble));
            element.Add(new XElement(XName.Get("OutputMax"), OutputMaxDouble));
            element.Add(new XElement(XName.Get("OutputMin"), OutputMinDouble));
            element.Add(new XElement(XName.Get("OutputNom"), OutputNomDouble));
            element.Add(new XElement(XName.Get("ZoneIndex"), ZoneIndex));
            element.Add(new XElement(XName.Get("Comment"), Comment));
            // TestInfo must not be null here; after Dispose it is null and this line throws.
            element.Add(Utilities.GetXml(TestInfo.ResultDataList, "TestInfo.ResultDataList"));
            element.Add(Utilities.GetXml(TestInfo.AnalogActualValue, "TestInfo.AnalogActualValue"));
            return element;
        }
        /// <summary>
        /// Load Element from XML(In Old version)
        /// </summary>
        public virtual void LoadXml(XElement xElement)
        {
            string nameOfElement = "BaseTestPointElement";
            try
            {
                if (xElement.Name == nameOfElement)
                {
                    // Every child node is cast to XElement, so a comment or text node among the
                    // children throws. The catch below turns that into a single "Invalid element"
                    // warning, and any children after it are not read.
                    for (var childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                    {
                        int aIntegerValue;
                        switch (childElement.Name.LocalName)
                        {
                            // These names from older files are accepted and ignored, so they do
                            // not raise an "Unknown element" warning.
                            case "ZoneInfo_InTol":
                                break;
                            case "ZoneInfo_InZone":
                                break;
                            case "ZoneInfoStartingNotripping":
                                break;
                            case "RepeatTest":
                                break;
                            case "RepeatCountIfFail":
                                break;
                            case "Dev":
                                Dev.LoadXml(childElement.FirstNode as XElement);
                                break;
                            case "Dev_Sec":
                                Dev_Sec.LoadXml(childElement.FirstNode as XElement);
                                break;
                            case "FaultType":
                                aIntegerValue = -1;
                                // FaultType may be stored as a number or as a FaultTypesx name. A
                                // name that is not in the enum throws and lands in the catch.
                                if (int.TryParse(childElement.Value, out aIntegerValue))
                                    FaultType = aIntegerValue;
                                else
                                    FaultType = (int)(FaultTypesx)Enum.Parse(typeof(FaultTypesx), childElement.Value); ;
                                break;
                            case "IsVisible":
                                IsVisible = Utilities.ParseBool(childElement, nameOfElement, ErrorWarnings);
                                break;
                            case "Label":
                                Label = childElement.Value.ToString();
                                break;
                            case "Position":
                                Complex aComplex = new Complex(0d, 0d);
                                ErrorWarnings.AddRange(aComplex.LoadXml(childElement.FirstNode as XElement));
                                // The existing Position object is changed in place and the setter
                                // is not used, so neither the chart point nor PositionValueChanged
                                // is updated here.
                                Position.X = aComplex.Real;
                                Position.Y = aComplex.Imaginary;
                                break;
                            case "State":
                                State = (TestState)Enum.Parse(typeof(TestState), childElement.Value);
                                break;
                            case "TestIndex":
                                TestIndex = int.Parse(childElement.Value);
                                break;
                            case "TestType":
                                TestType = (TestTypes)Enum.Parse(typeof(TestTypes), childElement.Value);
                                break;
                            // The T-prefixed names are the older tag names; both spellings map to
                            // the same property.
                            case "TAct":
                            case "OutputAct":
                                OutputActDouble = Utilities.ParseDouble(childElement, nameOfElement, ErrorWarnings);
                                // This test uses State, so the result only matches the saved state
                                // when State comes before OutputAct in the file. GetXml writes
                                // State first.
                                if (State != TestState.Out_Of_Range && State != TestState.None)
                                {
                                    // The result fields are shown as numbers only when a result
                                    // exists; otherwise they show empty text.
                                    OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
                                    Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
                                    Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
                                }
                                else
                                {
                                    OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                                    Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                                    Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                                }
                                break;
                            case "TMax":
                            case "OutputMax":
                                OutputMaxDouble = Utilities.ParseDouble(childElement, nameOfElement, ErrorWarnings);
                                break;
                            case "TMin":
                            case "OutputMin":
                                OutputMinDouble = Utilities.ParseDouble(childElement, nameOfElement, ErrorWarnings);
                                break;
                            case "TNom":
                            case "OutputNom":
                                OutputNomDouble = Utilities.ParseDouble(childElement, nameOfElement, ErrorWarnings);
                                break;
                            case "ZoneIndex":
                                ZoneIndex = int.Parse(childElement.Value);
                                break;
                            case "Comment":
                                Comment = childElement.Value.ToString();
                                break;
                            case "TestInfo.ResultDataList":
                                Utilities.LoadResultDataList(TestInfo, childElement);
                                break;
                            case "TestInfo.AnalogActualValue":
                                Utilities.LoadAnalogActualValue(TestInfo, childElement);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", nameOfElement, childElement.Name.LocalName, Utilities.GetPath(childElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                    // Dev and Dev_Sec are recomputed from the loaded point instead of trusted from
                    // the file, but only when a result exists.
                    if (State != TestState.Out_Of_Range && State != TestState.None)
                        Utilities.CalculateDevBasedOnPoint(this);
                }
                else
                {
                    // A wrong root name adds a warning and leaves every property unchanged.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", nameOfElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nameOfElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

            }
        }
        /// <summary>
        /// Clear errors and warnings 
        /// </summary>
        public virtual void ClearErrors()
        {
            ErrorWarnings.Clear();
            Dev.ClearErrors();
            Dev_Sec.ClearErrors();
            for (int index = 0; index < TestInfo.ResultDataList.Count; index++)
            {
                TestInfo.ResultDataList[index].ClearErrors();
            }
        }

        /// <summary>
        /// Get Errors and warnings of test
        /// </summary>
        public virtual List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> aErrorWarning = new List<ErrorWarning>(ErrorWarnings);
            aErrorWarning.AddRange(Dev.GetErrors());
            aErrorWarning.AddRange(Dev_Sec.GetErrors());
            for (int index = 0; index < TestInfo.ResultDataList.Count; index++)
            {
                aErrorWarning.AddRange(TestInfo.ResultDataList[index].GetErrors());
            }
            return aErrorWarning;
        }

        /// <summary>
        /// Is true when have a TestState Wait , Passed , Failed 
        /// </summary>
        public bool HaveResult
        {
            get { return State != TestState.Out_Of_Range && State != TestState.None; }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public XRioDataContainer XRioData { get; set; }
        /// <summary>
        /// This throws if XRioData is null, which it is after Dispose.
        /// </summary>
        public Rio._Rio RioData { get { return XRioData.XRio.Rio; } }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }

        public BaseTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;
            TestInfo = new TestInfo();
            // StateContent is created before any State is set, because the State setter writes its
            // text.
            StateContent = new Arithmetic.Content("", XRioData, true);
            LineItem = new LineItem("")
            {
                Symbol = { Type = SymbolType.None },
            };
            // The single point must exist before Position is assigned, or the Position setter
            // returns early and the marker stays at its default place.
            LineItem.AddPoint(new PointPair());
            Position = new PointPair();
            Label = "";
            FaultType = 0;
            // -1 marks a point that has no table row, for example a polygon test.
            TestIndex = -1;
            UserComment = new Arithmetic.Content("", XRioData, false);
            // Positive infinity stands for a relay that does not trip and is shown as "No-Trip".
            // The expected times must always show a number, while the actual time starts empty.
            OutputNom = new Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty)
            {
                ReadOnly = true,
                PositiveInfinityValue = "No-Trip"
            };
            OutputMin = new Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty)
            {
                ReadOnly = true,
                PositiveInfinityValue = "No-Trip"
            };
            OutputMax = new Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty)
            {
                ReadOnly = true,
                PositiveInfinityValue = "No-Trip"
            };
            OutputAct = new Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
            {
                ReadOnly = true,
                PositiveInfinityValue = "No-Trip"
            };
            // With no result the deviation is infinite and is shown as "na".
            Dev = new Arithmetic.Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
            {
                ReadOnly = true,
                ErrorColor = System.Drawing.SystemColors.Control,
                PositiveInfinityValue = "na"
            };
            Dev_Sec = new Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
            {
                ReadOnly = true,
                ErrorColor = System.Drawing.SystemColors.Control,
                PositiveInfinityValue = "na"
            };

            Comment = "";
        }
        ~BaseTestPointElement()
        {
        }
    }
}
