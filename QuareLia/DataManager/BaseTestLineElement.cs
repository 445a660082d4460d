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
    /// Test line element: base of the check/search lines (Distance, Differential normal and
    /// harmonic, VI starting, Synchronizer). The geometry is held by LineElement (start point,
    /// angle, length); Angle and Length mirror it as Contents, and the derived classes keep both in
    /// step. The test results are held as TestFolks (groups of test points along the line).
    /// </summary>
    public class BaseTestLineElement : ICloneable, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region Constructors
        public BaseTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;

            // The line starts at the origin with no length; the derived classes subscribe to its
            // PropertyChanged right after this constructor.
            LineElement = new LineElement__StartPoint_Angle_Length(new PointPair(), 0, 0);

            Angle = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, 360, -360);
            Length = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin);
            Ignore = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, 0);
            Reach = new Content("", XRioData, true);
            StateContent = new Content(TestState.Not_Tested.GetDescription(), XRioData, true);
            UserComment = new Content("", XRioData, false);

            TestFolks = new List<TestFolkElement>();
            CriticalPoints = new PointPairList();
            SearchCriticalPoints = new List<BaseTestPointElement>();
            Label = "";
            State = TestState.Not_Tested;
        }

        ~BaseTestLineElement()
        {
        }
        #endregion

        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// Geometry (and graphic) of the test line
        /// </summary>
        public LineElement LineElement { get; set; }

        /// <summary>
        /// Angle of the test line (degrees)
        /// </summary>
        [PropertyDescription("Angle", "", "")]
        public Content Angle { get; set; }

        /// <summary>
        /// Length of the test line
        /// </summary>
        [PropertyDescription("Length", "", "")]
        public Content Length { get; set; }

        /// <summary>
        /// Step along the line between two search shots (0 = automatic)
        /// </summary>
        [PropertyDescription("Ignore", "", "")]
        public Content Ignore { get; set; }

        /// <summary>
        /// Reach text of the line (set after the test)
        /// </summary>
        [PropertyDescription("Reach", "", "")]
        public Content Reach { get; set; }

        [PropertyDescription("Comment", "", "")]
        public Content UserComment { get; set; }

        /// <summary>
        /// Assessment of the whole line
        /// </summary>
        public TestState State
        {
            get { return state; }
            set
            {
                state = value;
                StateContent.SText = value.GetDescription();
            }
        }
        private TestState state;

        /// <summary>
        /// State as text (read only)
        /// </summary>
        [PropertyDescription("Assessment", "", "")]
        public Content StateContent { get; set; }

        public TestTypes TestType { get; set; }

        public int FaultType { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// Visibility of the line graphic
        /// </summary>
        public virtual bool IsVisible
        {
            get { return LineElement.LineItem.IsVisible; }
            set { LineElement.LineItem.IsVisible = value; }
        }

        /// <summary>
        /// Groups of test points calculated along the line
        /// </summary>
        public List<TestFolkElement> TestFolks { get; set; }

        /// <summary>
        /// Points where the line crosses the characteristic bands
        /// </summary>
        public PointPairList CriticalPoints { get; set; }

        /// <summary>
        /// Test points found by the pre-search of a search line
        /// </summary>
        public List<BaseTestPointElement> SearchCriticalPoints { get; set; }

        /// <summary>
        /// The search line must be scanned shot by shot before the search itself
        /// </summary>
        public bool NeedPreSearch { get; set; }

        /// <summary>
        /// The shots of this (search) line are shown in the report even when the report form
        /// does not select the search shots
        /// </summary>
        public bool ShowInReport { get; set; }
        #endregion

        #region Events
        public event EventHandler ValueChanged;

        /// <summary>
        /// Raises ValueChanged
        /// </summary>
        public void OnValueChange()
        {
            ValueChanged?.Invoke(this, new EventArgs());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Refresh the label of the line graphic
        /// </summary>
        public void RefreshLabel()
        {
            if (LineElement != null && LineElement.LineItem != null)
            {
                LineElement.LineItem.Label.Text = string.IsNullOrEmpty(Label) ? ToString() : string.Format(Label + " {0}", ToString());
            }
        }

        /// <summary>
        /// Refresh the graphic of the line; derived classes first push their values into
        /// LineElement and then call this.
        /// </summary>
        public virtual void RefreshLineItem()
        {
            RefreshLabel();
        }

        /// <summary>
        /// Takes the position (start point, angle, length, step) of another line
        /// </summary>
        public virtual void LoadPosition(BaseTestLineElement tle)
        {
            LineElement.StartPoint = tle.LineElement.StartPoint.Clone();
            LineElement.Angle = tle.LineElement.Angle;
            LineElement.Length = tle.LineElement.Length;
            Ignore.Value = tle.Ignore.Value;
        }

        /// <summary>
        /// Removes the results of the last calculation/test (test folks and critical points)
        /// </summary>
        public virtual void Clean()
        {
            for (int i = 0; i < TestFolks.Count; i++)
            {
                TestFolks[i].Dispose();
            }
            TestFolks.Clear();
            CriticalPoints.Clear();
            SearchCriticalPoints.Clear();
        }

        public virtual object Clone()
        {
            BaseTestLineElement clone = new BaseTestLineElement(XRioData, HardwareData, GlobalSetting);
            clone.LineElement = (LineElement)LineElement.Clone();
            clone.Angle.Value = Angle.Value;
            clone.Length.Value = Length.Value;
            clone.Ignore.Value = Ignore.Value;
            clone.UserComment.SText = UserComment.SText;
            clone.FaultType = FaultType;
            clone.TestType = TestType;
            clone.Label = Label;
            clone.ShowInReport = ShowInReport;
            return clone;
        }

        public virtual void Dispose()
        {
            try
            {
                Clean();
                LineElement?.LineItem?.Remove();
                Angle.Dispose();
                Length.Dispose();
                Ignore.Dispose();
                Reach.Dispose();
                StateContent.Dispose();
                UserComment.Dispose();
            }
            catch
            {
            }
        }
        #endregion

        #region IXmlProvider
        public virtual XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("BaseTestLineElement"));
            element.Add(new XElement(XName.Get("StartPoint"), ((Complex)LineElement.StartPoint).GetXml()));
            element.Add(new XElement(XName.Get("Angle"), LineElement.Angle));
            element.Add(new XElement(XName.Get("Length"), LineElement.Length));
            element.Add(new XElement(XName.Get("Ignore"), Ignore.GetXml()));
            element.Add(new XElement(XName.Get("Reach"), Reach.SText));
            element.Add(new XElement(XName.Get("FaultType"), FaultType));
            element.Add(new XElement(XName.Get("TestType"), TestType));
            element.Add(new XElement(XName.Get("State"), State));
            element.Add(new XElement(XName.Get("IsVisible"), IsVisible));
            element.Add(new XElement(XName.Get("Label"), Label));
            element.Add(new XElement(XName.Get("NeedPreSearch"), NeedPreSearch));
            element.Add(new XElement(XName.Get("ShowInReport"), ShowInReport));
            element.Add(CriticalPoints.GetXml("CriticalPoints"));
            element.Add(TestFolks.GetXml("TestFolks"));
            return element;
        }

        public virtual void LoadXml(XElement xElement)
        {
            string nameOfElement = "BaseTestLineElement";
            try
            {
                if (xElement.Name == nameOfElement)
                {
                    for (XElement child = xElement.FirstNode as XElement; child != null; child = child.NextNode as XElement)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "StartPoint":
                                Complex startPoint = new Complex(0d, 0d);
                                ErrorWarnings.AddRange(startPoint.LoadXml(child.FirstNode as XElement));
                                LineElement.StartPoint = (PointPair)startPoint;
                                break;
                            case "Angle":
                                LineElement.Angle = Utilities.ParseDouble(child, nameOfElement, ErrorWarnings);
                                break;
                            case "Length":
                                LineElement.Length = Utilities.ParseDouble(child, nameOfElement, ErrorWarnings);
                                break;
                            case "Ignore":
                                Ignore.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Reach":
                                Reach.SText = child.Value;
                                break;
                            case "FaultType":
                                // Stored as a number or as a FaultTypesx name, as for test points.
                                int faultType;
                                if (int.TryParse(child.Value, out faultType))
                                    FaultType = faultType;
                                else
                                    FaultType = (int)(FaultTypesx)Enum.Parse(typeof(FaultTypesx), child.Value);
                                break;
                            case "TestType":
                                TestType = (TestTypes)Enum.Parse(typeof(TestTypes), child.Value);
                                break;
                            case "State":
                                State = (TestState)Enum.Parse(typeof(TestState), child.Value);
                                break;
                            case "IsVisible":
                                IsVisible = Utilities.ParseBool(child, nameOfElement, ErrorWarnings);
                                break;
                            case "Label":
                                Label = child.Value;
                                break;
                            case "NeedPreSearch":
                                NeedPreSearch = Utilities.ParseBool(child, nameOfElement, ErrorWarnings);
                                break;
                            case "ShowInReport":
                                ShowInReport = Utilities.ParseBool(child, nameOfElement, ErrorWarnings);
                                break;
                            case "CriticalPoints":
                                CriticalPoints.LoadXml(child, "CriticalPoints");
                                break;
                            case "TestFolks":
                                Clean();
                                foreach (XElement folkElement in child.Elements())
                                {
                                    TestFolkElement folk = new TestFolkElement(XRioData, HardwareData, GlobalSetting);
                                    folk.LoadXml(folkElement);
                                    TestFolks.Add(folk);
                                }
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", nameOfElement, child.Name.LocalName, Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", nameOfElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nameOfElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        #region IErrorWarningProvider
        public virtual void ClearErrors()
        {
            ErrorWarnings.Clear();
            Angle.ClearErrors();
            Length.ClearErrors();
            Ignore.ClearErrors();
            for (int i = 0; i < TestFolks.Count; i++)
            {
                TestFolks[i].ClearErrors();
            }
        }

        public virtual List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Angle.GetErrors());
            errors.AddRange(Length.GetErrors());
            errors.AddRange(Ignore.GetErrors());
            for (int i = 0; i < TestFolks.Count; i++)
            {
                errors.AddRange(TestFolks[i].GetErrors());
            }
            return errors;
        }
        #endregion
    }
}
