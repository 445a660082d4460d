/*
 * Keeps a differential test line's plot geometry and its editable fields in step. Idiff and Ibias
 * mirror the Y and X of the LineElement start point, and Angle and Length mirror its angle and
 * length. Edits to a Content field reach LineElement through the ValueChanged handlers. Changes on
 * LineElement come back through LineElement_PropertyChanged, which detaches the matching handler
 * while it writes so the two directions cannot call each other in a loop. Every constructor chains
 * to the first one, which builds the fields and wires both directions, and any constructor that
 * replaces LineElement must subscribe to the new instance again.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ZedGraph;

using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class DifferentialNormalTestLineElement : BaseTestLineElement, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region Constructors
        /// <summary>
        /// Builds the Idiff and Ibias fields, replaces Angle and Length with new Content objects
        /// and attaches all handlers. The LineElement handler goes on whatever LineElement the base
        /// constructor created, so a constructor that swaps in another LineElement has to subscribe
        /// again.
        /// </summary>
        public DifferentialNormalTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {
            Idiff = new Content(GlobalSetting, FormatTypes.Current_Differential, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin);
            Ibias = new Content(GlobalSetting, FormatTypes.Current_Differential, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin);

            Length.FormatType = FormatTypes.Current_Differential;
            ActiveViewContent = new Content("Characteristic", xRioData, true);

            Angle = new Content(GlobalSetting, FormatTypes.Angle, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, 360, -360);
            Length = new Content(GlobalSetting, FormatTypes.Current_Differential, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin);
            Ignore.FormatType = FormatTypes.Current_Differential;

            // Handlers are attached only after all four fields exist, so none of them can run
            // against a field that is still unset.
            Idiff.ValueChanged += IdiffIbiasChange;
            Ibias.ValueChanged += IdiffIbiasChange;
            Angle.ValueChanged += AngleChanged;
            Length.ValueChanged += LengthChanged;

            LineElement.PropertyChanged += LineElement_PropertyChanged;
        }

        public DifferentialNormalTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, PointPair startPoint, double angle, double length,
                                        double ignore, int faulType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting)
        {
            // The start point is cloned so that later changes to the caller's PointPair do not
            // move this line.
            LineElement.StartPoint = startPoint.Clone();
            LineElement.Angle = angle;
            LineElement.Length = length;
            Ignore.Value = ignore;
            FaultType = faulType;
            TestType = testType;
        }

        public DifferentialNormalTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Complex startPoint, Complex endPoint, int faulType, TestTypes testMode)
            : this(xRioData, hardwareData, globalSetting)
        {
            // The new LineElement has no subscribers yet, so the handler is attached here and then
            // called by hand for StartPoint and EndPoint to load Idiff, Ibias, Angle and Length
            // from the two complex points.
            LineElement = new LineElement__StartPoint_EndPoint(startPoint, endPoint);
            LineElement.PropertyChanged += LineElement_PropertyChanged;
            LineElement_PropertyChanged(LineElement, new PropertyChangedEventArgs("StartPoint"));
            LineElement_PropertyChanged(LineElement, new PropertyChangedEventArgs("EndPoint"));

            FaultType = faulType;
            TestType = testMode;
        }

        public DifferentialNormalTestLineElement(DifferentialNormalTestLineElement other)
            : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            UserComment.SText = other.UserComment.SText;

            // LineElement is cloned before Angle and Length are copied, so their ValueChanged
            // handlers write into the clone and not into the line that other owns.
            LineElement = (LineElement)other.LineElement.Clone();
            Angle.Value = other.Angle.Value;
            Length.Value = other.Length.Value;
            Ignore.Value = other.Ignore.Value;
            FaultType = other.FaultType;
            TestType = other.TestType;

            // The clone gets its own subscription, and a manual StartPoint refresh fills Idiff and
            // Ibias from it.
            LineElement.PropertyChanged += LineElement_PropertyChanged;
            LineElement_PropertyChanged(LineElement, new PropertyChangedEventArgs("StartPoint"));
        }

        ~DifferentialNormalTestLineElement() { }

        #endregion

        #region Properties

        [PropertyDescription("Idiff")]
        public Content Idiff { get; set; }

        [PropertyDescription("Ibias")]
        public Content Ibias { get; set; }

        public Content ActiveViewContent { get; private set; }

        #endregion

        #region Methods
        /// <summary>
        /// Copies one LineElement property into the matching Content fields. Each branch detaches
        /// the field's handler first, because writing Idiff.Value with IdiffIbiasChange attached
        /// would set StartPoint again, raise this event again and recurse.
        /// </summary>
        private void LineElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "StartPoint")
            {
                Idiff.ValueChanged -= IdiffIbiasChange;
                Ibias.ValueChanged -= IdiffIbiasChange;
                // Y goes to Idiff and X to Ibias, so a start point of X 2.0 and Y 0.5 gives Ibias
                // 2.0 and Idiff 0.5.
                Idiff.Value = LineElement.StartPoint.Y;
                Ibias.Value = LineElement.StartPoint.X;
                Idiff.ValueChanged += IdiffIbiasChange;
                Ibias.ValueChanged += IdiffIbiasChange;
            }
            else if (e.PropertyName == "Angle")
            {
                Angle.ValueChanged -= AngleChanged;
                Angle.Value = LineElement.Angle;
                Angle.ValueChanged += AngleChanged;
            }
            else if (e.PropertyName == "Length")
            {
                Length.ValueChanged -= LengthChanged;
                Length.Value = LineElement.Length;
                Length.ValueChanged += LengthChanged;
            }
            else if (e.PropertyName == "EndPoint")
            {
                // A moved end point changes both the angle and the length, so both fields are
                // refreshed with their handlers detached.
                Angle.ValueChanged -= AngleChanged;
                Length.ValueChanged -= LengthChanged;
                Angle.Value = LineElement.Angle;
                Length.Value = LineElement.Length;
                Angle.ValueChanged += AngleChanged;
                Length.ValueChanged += LengthChanged;
            }
        }

        /// <summary>
        /// Pushes an edited length into LineElement, then reports the change through OnValueChange.
        /// </summary>
        private void LengthChanged(object sender, EventArgs e)
        {
            LineElement.Length = Length.Value;
            OnValueChange();
        }

        private void AngleChanged(object sender, EventArgs e)
        {
            LineElement.Angle = Angle.Value;
            OnValueChange();
        }

        #endregion

        #region EventsHandlers
        /// <summary>
        /// Rebuilds the whole start point from both fields, Ibias as X and Idiff as Y, so editing
        /// one keeps the other's value. The label is refreshed only when the edit came from the UI.
        /// </summary>
        private void IdiffIbiasChange(object sender, ContentChangedEventArgs e)
        {
            LineElement.StartPoint = new PointPair(Ibias.Value, Idiff.Value);
            if (e.ChangedByUi) RefreshLabel();
        }
        #endregion

        public override string ToString()
        {
            return string.Format("StartPoint: [ ibias: {0}, idiff: {1} ] Angle: {2}, Length: {3}", Ibias, Idiff, Angle, Length);
        }

        public override void RefreshLineItem()
        {
            // Idiff and Length are reassigned to their own values before the base refresh runs.
            Idiff.Value = Idiff.Value;
            Length.Value = Length.Value;
            base.RefreshLineItem();
        }

        public override object Clone()
        {
            return new DifferentialNormalTestLineElement(this);
        }

        /// <summary>
        /// Any exception from the base or from Length is swallowed, so Dispose does not throw. If
        /// base.Dispose throws, Length is not disposed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                Length.Dispose();
            }
            catch
            {
            }
        }

        #region IXmlProvider: GetXml,LoadXml

        /// <summary>
        /// Writes the base element unwrapped, followed by wrapped Ibias, Idiff and UserComment.
        /// LoadXml expects this shape and matches the base part by the name BaseTestLineElement.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement x = new XElement(XName.Get("DifferentialNormalTestLineElement"));

            x.Add(base.GetXml());
            x.Add(new XElement(XName.Get("Ibias"), Ibias.GetXml()));
            x.Add(new XElement(XName.Get("Idiff"), Idiff.GetXml()));
            x.Add(new XElement(XName.Get("UserComment"), UserComment.GetXml()));

            return x;
        }

        /// <summary>
        /// Accepts the current root name and also DifferentialTestLineElement. Critical points are
        /// cleared before reading, each child is dispatched by its local name, and an unknown child
        /// only adds a warning. Any exception, including a null x or a non-element child failing
        /// the XElement cast, ends the load with one Invalid element warning. Fields read before
        /// the failure keep their new values.
        /// </summary>
        public override void LoadXml(XElement x)
        {
            //Must be backward compatible.
            string currentName = "DifferentialNormalTestLineElement";
            try
            {
                if (x.Name == currentName || x.Name == "DifferentialTestLineElement")
                {
                    XElement currentXml = (XElement)x.FirstNode;
                    CriticalPoints.Clear();
                    while (currentXml != null)
                    {
                        switch (currentXml.Name.LocalName)
                        {
                            case "BaseTestLineElement":
                                base.LoadXml(currentXml);
                                break;
                            case "Ibias":
                                Ibias.LoadXml(currentXml.FirstNode as XElement);
                                break;
                            case "Idiff":
                                Idiff.LoadXml(currentXml.FirstNode as XElement);
                                break;
                            case "UserComment":
                                UserComment.LoadXml(currentXml.FirstNode as XElement);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", currentName, currentXml.Name.LocalName, currentXml.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }

                        currentXml = (XElement)currentXml.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", currentName, x == null ? "" : x.Name.LocalName, x == null ? "" : x.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", currentName, x == null ? "" : x.Name.LocalName, x == null ? "" : x.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        #endregion

        #region IErrorWarningProvider: ClearErrors, GetErrors

        /// <summary>
        /// Clears the base errors first, then those of each field this class adds.
        /// </summary>
        public override void ClearErrors()
        {
            base.ClearErrors();
            Ibias.ClearErrors();
            Idiff.ClearErrors();
            UserComment.ClearErrors();
        }

        /// <summary>
        /// Returns a new list with the base errors first, then Ibias, Idiff and UserComment in that
        /// order.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(base.GetErrors());
            errorWarnings.AddRange(Ibias.GetErrors());
            errorWarnings.AddRange(Idiff.GetErrors());
            errorWarnings.AddRange(UserComment.GetErrors());
            return errorWarnings;
        }

        #endregion
    }

}
