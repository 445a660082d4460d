/*
 * Keeps a test line on the differential harmonic characteristic in step with a set of editable
 * Content values. The line's start point carries the harmonic percentage as X and Idiff as Y,
 * while the line's angle and length mirror the Angle and Length contents. Edits flow both ways:
 * Content ValueChanged handlers write into the LineElement, and LineElement_PropertyChanged copies
 * line changes back into the contents with the matching handlers detached, so neither side echoes
 * into the other. IxfIdiff is recomputed as percent times Idiff over 100 whenever the start point
 * moves. The element also saves and loads itself as XML and gathers errors from the base and its
 * own contents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using ZedGraph;
using QuareLia.ComponentModel;
using QuareLia.Arithmetic;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class DifferentialHarmonicTestLineElement : BaseTestLineElement, ICloneable, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region Events

        public event EventHandler HarmonicPositionValueChanged;

        /// <summary>
        /// Notifies any subscribers, then refreshes the label; with no subscribers only the label
        /// refresh happens.
        /// </summary>
        public void OnHarmonicPositionValueChanged()
        {
            if (HarmonicPositionValueChanged != null)
                HarmonicPositionValueChanged(this, new EventArgs());

            RefreshLabel();
        }

        #endregion

        #region Constructors
        public DifferentialHarmonicTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {
            // The four harmonic contents are created before any handler is attached, so building
            // them runs none of this class's handlers.
            Idiff = new Content(GlobalSetting, FormatTypes.Current_Differential, XRioData);

            IxfIdiff = new Content(GlobalSetting, FormatTypes.NoUnit_IxfIdiff, XRioData);

            IxfIdiffPercent = new Content(GlobalSetting, FormatTypes.Percent_IHarmonic, XRioData);

            IxfIdiffAngle = new Content(GlobalSetting, FormatTypes.Angle, XRioData);

            Length.FormatType = FormatTypes.Current_Differential;

            // Angle and Length are replaced here with new Content objects, so the handlers below
            // attach to these instances rather than to any Length the base set up.
            Angle = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, 360.0, -360.0);

            Length = new Content(GlobalSetting, FormatTypes.Current_Differential, XRioData);

            Ignore.FormatType = FormatTypes.Current_Differential;

            // Idiff and the percentage share one handler because an edit to either one moves the
            // same start point.
            Idiff.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiffChange);
            IxfIdiffPercent.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiffChange);
            Angle.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(AngleChanged);
            Length.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(LengthChanged);

            // Subscribes to the line element the base constructor created; a constructor that
            // replaces LineElement has to subscribe to the new instance itself.
            this.LineElement.PropertyChanged += new PropertyChangedEventHandler(LineElement_PropertyChanged);
        }

        public DifferentialHarmonicTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, PointPair startPoint, double angle, double length, double ignore, int faulType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting)
        {
            // The start point is cloned, so later edits to this line do not move the caller's
            // PointPair.
            this.LineElement.StartPoint = startPoint.Clone();
            this.LineElement.Angle = angle;
            this.LineElement.Length = length;
            Ignore.Value = ignore;

            this.FaultType = faulType;
            this.TestType = testType;
        }

        public DifferentialHarmonicTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Complex startPoint, Complex endPoint, int faulType, TestTypes testMode)
            : this(xRioData, hardwareData, globalSetting)
        {
            // Replacing the line element leaves the new instance without the subscription made in
            // the chained constructor. So it is subscribed here, and StartPoint and EndPoint are
            // replayed by hand to fill Idiff, the percentage, IxfIdiff, Angle and Length from the
            // given points.
            this.LineElement = new LineElement__StartPoint_EndPoint((PointPair)startPoint, (PointPair)endPoint);
            this.LineElement.PropertyChanged += new PropertyChangedEventHandler(LineElement_PropertyChanged);
            LineElement_PropertyChanged(LineElement, new PropertyChangedEventArgs("StartPoint"));
            LineElement_PropertyChanged(LineElement, new PropertyChangedEventArgs("EndPoint"));

            this.FaultType = faulType;
            this.TestType = testMode;
        }

        public DifferentialHarmonicTestLineElement(DifferentialHarmonicTestLineElement other)
            : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            UserComment.SText = other.UserComment.SText;
            // The line is cloned before its subscription is added at the end. The value copies
            // below then push into the clone through the content handlers, without the clone
            // reporting back into the contents.
            this.LineElement = (LineElement)other.LineElement.Clone();
            Angle.Value = other.Angle.Value;
            Length.Value = other.Length.Value;
            // Idiff is copied before the percentage, so the first start point built uses the new
            // Idiff with the percentage not yet copied; the next line rebuilds it from both
            // values.
            Idiff.Value = other.Idiff.Value;
            IxfIdiffPercent.Value = other.IxfIdiffPercent.Value;
            this.Ignore.Value = other.Ignore.Value;
            this.FaultType = other.FaultType;
            this.TestType = other.TestType;
            this.LineElement.PropertyChanged += new PropertyChangedEventHandler(LineElement_PropertyChanged);
        }

        ~DifferentialHarmonicTestLineElement()
        {

        }

        #endregion

        #region Properties

        [PropertyDescription("Idiff", "", "")]
        public Content Idiff
        {
            get;
            set;
        }

        /// <summary>
        /// Derived value, IxfIdiffPercent times Idiff divided by 100; edits to it are not pushed
        /// into the line element.
        /// </summary>
        [PropertyDescription("IxfIdiff", "", "")]
        public Content IxfIdiff
        {
            get;
            set;
        }

        /// <summary>
        /// Created, saved, loaded and checked for errors, but not linked to the line element in
        /// this class.
        /// </summary>
        [PropertyDescription("IxfIdiffAngle", "", "")]
        public Content IxfIdiffAngle
        {
            get;
            set;
        }

        [PropertyDescription("IxfIdiffPercent", "", "")]
        public Content IxfIdiffPercent
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies a line element change into the matching contents. Each branch detaches the
        /// handlers that would write back into the line, assigns the values, then reattaches them;
        /// otherwise setting one content would rebuild the line from a half-updated pair. Property
        /// names other than these four are ignored.
        /// </summary>
        void LineElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "StartPoint")
            {
                Idiff.ValueChanged -= new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiffChange);
                IxfIdiffPercent.ValueChanged -= new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiffChange);

                // Example: a start point of (20, 0.5) gives a percentage of 20, Idiff 0.5 and
                // IxfIdiff 20 × 0.5 / 100 = 0.1.
                IxfIdiffPercent.Value = this.LineElement.StartPoint.X;
                Idiff.Value = this.LineElement.StartPoint.Y;

                IxfIdiff.Value = IxfIdiffPercent.Value * Idiff.Value / 100.0;

                Idiff.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiffChange);
                IxfIdiffPercent.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiffChange);
            }
            else if (e.PropertyName == "Angle")
            {
                Angle.ValueChanged -= new EventHandler<Arithmetic.ContentChangedEventArgs>(AngleChanged);
                Angle.Value = this.LineElement.Angle;
                Angle.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(AngleChanged);
            }
            else if (e.PropertyName == "Length")
            {
                Length.ValueChanged -= new EventHandler<Arithmetic.ContentChangedEventArgs>(LengthChanged);
                Length.Value = this.LineElement.Length;
                Length.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(LengthChanged);
            }
            else if (e.PropertyName == "EndPoint")
            {
                // Moving the end point changes angle and length together, so both are refreshed
                // with both handlers detached.
                Angle.ValueChanged -= new EventHandler<Arithmetic.ContentChangedEventArgs>(AngleChanged);
                Length.ValueChanged -= new EventHandler<Arithmetic.ContentChangedEventArgs>(LengthChanged);

                Angle.Value = this.LineElement.Angle;
                Length.Value = this.LineElement.Length;

                Angle.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(AngleChanged);
                Length.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(LengthChanged);
            }
        }

        /// <summary>
        /// Pushes an edited Length into the line element, then signals a value change through the
        /// base.
        /// </summary>
        void LengthChanged(object sender, EventArgs e)
        {
            this.LineElement.Length = Length.Value;
            OnValueChange();
        }

        void AngleChanged(object sender, EventArgs e)
        {
            this.LineElement.Angle = Angle.Value;
            OnValueChange();
        }

        /// <summary>
        /// Rebuilds the start point from the current percentage (X) and Idiff (Y) and recomputes
        /// IxfIdiff; unlike the angle and length handlers it does not call OnValueChange.
        /// </summary>
        void IdiffIxfIdiffChange(object sender, EventArgs e)
        {
            this.LineElement.StartPoint = new PointPair(IxfIdiffPercent.Value, Idiff.Value);
            IxfIdiff.Value = IxfIdiffPercent.Value * Idiff.Value / 100.0;
        }

        public override string ToString()
        {
            return String.Format("StartPoint: [ ibias: {0}, IxfIdiff[%]: {1} ] Angle: {2}, Length: {3}", Idiff, IxfIdiff, Angle, Length);
        }

        public override void RefreshLineItem()
        {
            // Writes Idiff and Length back to themselves before the base refresh; if Content
            // raises ValueChanged on such a write, the handlers above push the current values into
            // the line element again.
            Idiff.Value = Idiff.Value;
            Length.Value = Length.Value;

            base.RefreshLineItem();
        }

        public override object Clone()
        {
            // A deep copy through the copy constructor. The angle, length, comment, Idiff, percent,
            // fault and test type carry over.
            return new DifferentialHarmonicTestLineElement(this);
        }

        public override void Dispose()
        {
            try
            {
                // Any exception, including one from the base, is swallowed, and Idiff and Length
                // are then left undisposed.
                base.Dispose();

                Idiff.Dispose();
                Length.Dispose();
            }
            catch
            { }
        }

        #region IXmlProvider Member

        public override XElement GetXml(bool forReport = false)
        {
            // Layout that LoadXml reads back: the base element, then one wrapper per Content
            // holding that content's own XML, then the user comment. Children are written with
            // forReport false, whatever the argument.
            XElement xDifferentialHarmonicLineTestElement = new XElement(XName.Get("DifferentialHarmonicTestLineElement"));

            xDifferentialHarmonicLineTestElement.Add(base.GetXml(false));

            xDifferentialHarmonicLineTestElement.Add(new XElement(XName.Get("Idiff"), Idiff.GetXml(false)));
            xDifferentialHarmonicLineTestElement.Add(new XElement(XName.Get("IxfIdiff"), IxfIdiff.GetXml(false)));
            xDifferentialHarmonicLineTestElement.Add(new XElement(XName.Get("IxfIdiffAngle"), IxfIdiffAngle.GetXml(false)));
            xDifferentialHarmonicLineTestElement.Add(new XElement(XName.Get("IxfIdiffPercent"), IxfIdiffPercent.GetXml(false)));

            xDifferentialHarmonicLineTestElement.Add(new XElement(XName.Get("UserComment"), UserComment.GetXml(false)));

            return xDifferentialHarmonicLineTestElement;
        }

        public override void LoadXml(XElement xElement)
        {
            // get datatypename
            string name = "DifferentialHarmonicTestLineElement";

            try
            {
                if (xElement.Name == name)
                {
                    // Children are read in document order and each is cast to XElement, so a text
                    // or comment node among them throws; the catch below turns that into an
                    // "Invalid element" warning and reading stops.
                    XElement xSub = (XElement)xElement.FirstNode;

                    // Critical points are cleared before the base section is read, so none are
                    // kept from before the load.
                    CriticalPoints.Clear();

                    for (; xSub != null; xSub = (XElement)xSub.NextNode)
                    {
                        switch (xSub.Name.LocalName)
                        {
                            case "BaseTestLineElement":
                                base.LoadXml(xSub);
                                break;
                            case "Idiff":
                                // Each wrapper's first child goes to the content's LoadXml; an
                                // empty wrapper passes null.
                                Idiff.LoadXml(xSub.FirstNode as XElement);
                                break;
                            case "IxfIdiff":
                                IxfIdiff.LoadXml(xSub.FirstNode as XElement);
                                break;
                            case "IxfIdiffAngle":
                                IxfIdiffAngle.LoadXml(xSub.FirstNode as XElement);
                                break;
                            case "IxfIdiffPercent":
                                IxfIdiffPercent.LoadXml(xSub.FirstNode as XElement);
                                break;
                            case "UserComment":
                                UserComment.LoadXml(xSub.FirstNode as XElement);
                                break;
                            default:
                                // An unknown child only adds a warning; reading continues with the
                                // next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", name, xSub.Name.LocalName, Utilities.GetPath(xSub, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement also lands here through the exception on its Name and is
                // reported with an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        #endregion IXmlProvider Member
        #region IConformity Member

        public override void ClearErrors()
        {
            base.ClearErrors();

            Idiff.ClearErrors();
            IxfIdiff.ClearErrors();
            IxfIdiffAngle.ClearErrors();
            IxfIdiffPercent.ClearErrors();
            UserComment.ClearErrors();
        }

        /// <summary>
        /// Collects the base errors first, then those of each content in a fixed order; the base
        /// list is copied into a new list before anything is added.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errors = new List<ErrorWarning>(base.GetErrors());

            errors.AddRange(Idiff.GetErrors());
            errors.AddRange(IxfIdiff.GetErrors());
            errors.AddRange(IxfIdiffAngle.GetErrors());
            errors.AddRange(IxfIdiffPercent.GetErrors());
            errors.AddRange(UserComment.GetErrors());

            return errors;
        }

        #endregion

        #endregion
    }
}
