/*
 * Keeps a distance test line's editable values in step with its inherited LineElement. The start
 * point is shown both as Z/Phi and as R/X. Percent expresses Length against OfValue, a reference
 * computed by Utilities.CalcOfValue after Of is set, and LengthRelative decides whether Percent or
 * Length is held fixed when OfValue changes. Edits to a Content write into LineElement, and
 * LineElement property notifications write back into the Contents; each direction detaches the
 * opposite handlers while it writes so updates do not bounce back. Cloning, position copying and
 * XML persistence carry Of, OfValue and LengthRelative along with Percent, R and X.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using ZedGraph;
using QuareLia.ComponentModel;

namespace QuareLia.DataManager
{
    public class DistanceTestLineElement : BaseTestLineElement
    {
        #region Constructors
        public DistanceTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {
            // Z, R, X and Percent are unbounded doubles with a default of 0; Phi is limited to
            // -360 through 360.
            Z = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin);
            Phi = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, 360, -360);
            R = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin);
            X = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin);
            Percent = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin);
            // Of is set before the Percent handler is attached, so the Percent written by the
            // OfValue setter here does not convert back into Length. LengthRelative is still false
            // at this point, so the setter takes the branch that derives Percent from Length.
            this.Of = "Line length";
            LengthRelative = false;
            Ignore.FormatType = FormatTypes.Impedance;
            R.ValueChanged += RXChanged;
            X.ValueChanged += RXChanged;
            Z.ValueChanged += ZPhiChanged;
            Phi.ValueChanged += ZPhiChanged;
            Angle.ValueChanged += AngleChanged;
            Length.ValueChanged += LengthChanged;
            // Of the two Percent_ValueChanged overloads, the one taking ContentChangedEventArgs is
            // bound here, because it matches the event's argument type exactly.
            Percent.ValueChanged += Percent_ValueChanged;
            // Only this LineElement instance is subscribed; constructors that replace LineElement
            // must subscribe the new instance again, as the ones below do.
            this.LineElement.PropertyChanged += LineElement_PropertyChanged;
        }

        public DistanceTestLineElement(DistanceTestLineElement other)
            : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            this.UserComment.SText = other.UserComment.SText;
            // The clone replaces the LineElement subscribed in the chained constructor, so the
            // handler is attached again further down.
            this.LineElement = (LineElement)other.LineElement.Clone();
            // Angle and Length are copied while their handlers are attached, so any change
            // notification runs AngleChanged or LengthChanged and pushes the value into the cloned
            // LineElement.
            this.Angle.Value = other.Angle.Value;
            this.Length.Value = other.Length.Value;
            this.Ignore.Value = other.Ignore.Value;
            this.Of = other.Of;
            // OfValue is assigned while LengthRelative is still false, so the setter recomputes
            // Percent from the copied Length; LengthRelative is copied only afterwards. Example:
            // Length 2 and OfValue 8 give Percent 25.
            this.OfValue = other.OfValue;
            this.LengthRelative = other.LengthRelative;
            this.FaultType = other.FaultType;
            this.TestType = other.TestType;
            this.LineElement.PropertyChanged += LineElement_PropertyChanged;
            // Forces the StartPoint branch once, so Z, Phi, R and X are filled from the cloned
            // start point; they are not copied directly.
            LineElement_PropertyChanged(LineElement, new PropertyChangedEventArgs("StartPoint"));
        }


        public DistanceTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Complex startPoint, double angle, double length, double ignore, int faulType, TestTypes testMode)
            : this(xRioData, hardwareData, globalSetting)
        {
            // Values go straight into LineElement, and the Contents follow through
            // LineElement_PropertyChanged whenever LineElement raises the matching notifications.
            this.LineElement.StartPoint = startPoint;
            this.LineElement.Angle = angle;
            this.LineElement.Length = length;
            this.Ignore.Value = ignore;
            this.FaultType = faulType;
            this.TestType = testMode;
        }

        public DistanceTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Complex startPoint, Complex endPoint, int faulType, TestTypes testMode)
            : this(xRioData, hardwareData, globalSetting)
        {
            // The new LineElement replaces the one built in the chained constructor, so the
            // handler has to be attached to it here.
            this.LineElement = new LineElement__StartPoint_EndPoint(startPoint, endPoint);
            this.LineElement.PropertyChanged += LineElement_PropertyChanged;
            this.FaultType = faulType;
            this.TestType = testMode;
        }

        ~DistanceTestLineElement()
        {
        }

        #endregion

        #region Properties

        [PropertyDescription("Z", "", "")]
        public Content Z { get; set; }

        [PropertyDescription("Phi", "", "")]
        public Content Phi { get; set; }

        [PropertyDescription("R", "", "")]
        public Content R { get; set; }

        [PropertyDescription("X", "", "")]
        public Content X { get; set; }

        [PropertyDescription("LengthRelative", "", "")]
        public bool LengthRelative
        {
            get;
            set;
        }
        [PropertyDescription("Percent", "", "")]
        public Content Percent { get; set; }

        /// <summary>
        /// tells the src class what the percent value means
        /// </summary>
        [PropertyDescription("PercentOf", "", "")]
        public string Of
        {
            get { return of; }
            set
            {
                of = value;
                // Setting Of always recomputes OfValue through its setter, so Length or Percent is
                // recalculated as well.
                this.OfValue = Utilities.CalcOfValue(this);
            }
        }

        //holds the value of "percent of"
        public double OfValue
        {
            get { return ofValue; }
            set
            {
                ofValue = value;
                // With LengthRelative set, Percent is kept and Length is derived: Percent 50 and
                // OfValue 4 give Length 2. Otherwise Length is kept and Percent is derived: Length
                // 3 and OfValue 6 give Percent 50. An OfValue of 0 makes the second formula a
                // double division by zero, which yields infinity or NaN instead of an exception.
                // Both writes pass through any attached Content handlers.
                if (LengthRelative)
                {
                    Length.Value = (Percent.Value * this.OfValue) / 100.0;
                }
                else
                {
                    Percent.Value = (Length.Value / this.OfValue) * 100.0;
                }

            }
        }
        private string of;
        private double ofValue;

        #endregion

        #region Events
        /// <summary>
        /// called when one of the members of the itest element changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LineElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only StartPoint, Angle, Length and EndPoint are handled; other property names are
            // ignored.
            switch (e.PropertyName)
            {
                case "StartPoint":
                    {
                        // All four start-point handlers are detached. Otherwise writing Z would
                        // rebuild StartPoint from the new Z and the old Phi before Phi is updated.
                        R.ValueChanged -= RXChanged;
                        X.ValueChanged -= RXChanged;
                        Z.ValueChanged -= ZPhiChanged;
                        Phi.ValueChanged -= ZPhiChanged;
                        Z.Value = ((Complex)this.LineElement.StartPoint).Magnitude;
                        Phi.Value = ((Complex)this.LineElement.StartPoint).Angle;
                        // R and X take the start point's rectangular parts while Z and Phi take
                        // its polar form, so both views describe the same point.
                        R.Value = this.LineElement.StartPoint.X;
                        X.Value = this.LineElement.StartPoint.Y;
                        R.ValueChanged += RXChanged;
                        X.ValueChanged += RXChanged;
                        Z.ValueChanged += ZPhiChanged;
                        Phi.ValueChanged += ZPhiChanged;
                    }
                    break;

                case "Angle":
                    {
                        //angle changed
                        Angle.ValueChanged -= AngleChanged;
                        // With these handlers detached, the OfValue recomputation for the new
                        // angle and the Percent write below change only the displayed values and
                        // do not write the line's length.
                        Percent.ValueChanged -= Percent_ValueChanged;
                        Length.ValueChanged -= LengthChanged;
                        Angle.Value = this.LineElement.Angle;
                        this.OfValue = Utilities.CalcOfValue(this);
                        // Percent is recomputed from Length even when LengthRelative is set. In
                        // that mode the setter has just derived Length from the same Percent, so
                        // the value comes back unchanged apart from rounding.
                        Percent.Value = Length.Value / this.OfValue * 100d;
                        Length.ValueChanged += LengthChanged;
                        Percent.ValueChanged += Percent_ValueChanged;
                        Angle.ValueChanged += AngleChanged;
                    }
                    break;
                case "Length":
                    {
                        // The displayed Length is updated and Percent is recalculated from it,
                        // without Percent writing back into Length.
                        Length.ValueChanged -= LengthChanged;
                        Percent.ValueChanged -= Percent_ValueChanged;
                        Length.Value = this.LineElement.Length;
                        // Example: a line length of 5 with OfValue 20 gives Percent 25.
                        Percent.Value = Length.Value / this.OfValue * 100d;
                        Percent.ValueChanged += Percent_ValueChanged;
                        Length.ValueChanged += LengthChanged;
                    }
                    break;
                case "EndPoint":
                    {
                        // Only Angle and Length are copied from the line for the new end point;
                        // Percent and OfValue are not touched in this branch.
                        Angle.ValueChanged -= AngleChanged;
                        Length.ValueChanged -= LengthChanged;
                        Angle.Value = this.LineElement.Angle;
                        Length.Value = this.LineElement.Length;
                        Length.ValueChanged += LengthChanged;
                        Angle.ValueChanged += AngleChanged;
                    }
                    break;
            }

        }

        /// <summary>
        /// called if the percentage value is set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Percent_ValueChanged(object sender, EventArgs e)
        {
            this.Length.ValueChanged -= LengthChanged;
            this.Length.Value = (Percent.Value * this.OfValue) / 100.0;
            this.LineElement.Length = this.Length.Value;
            this.Length.ValueChanged += LengthChanged;
            OnValueChange();
        }

        /// <summary>
        /// Called if the percentage value changes due to changed Target values and and the start and end point of the impedand test line
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Percent_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            // This overload is the one attached to Percent.ValueChanged. It only converts Percent
            // into Length; LengthChanged stays attached, so a change of Length then runs
            // LengthChanged, which writes LineElement.Length and calls OnValueChange while this
            // handler is detached. Example: Percent 80 with OfValue 10 gives Length 8, and
            // LengthChanged then recomputes Percent as 80.
            this.Length.Value = (Percent.Value * this.OfValue) / 100.0;
        }

        /// <summary>
        /// called if the length value is set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LengthChanged(object sender, EventArgs e)
        {
            //if the length of the line changes, the percentage
            //value may have to be recalculated
            this.Percent.ValueChanged -= Percent_ValueChanged;
            // Percent's handler is detached, so this write does not convert back into Length.
            // Example: Length 8 with OfValue 10 gives Percent 80.
            this.Percent.Value = (Length.Value / this.OfValue) * 100.0;
            // The line takes the new length only after Percent already matches it.
            this.LineElement.Length = this.Length.Value;
            this.Percent.ValueChanged += Percent_ValueChanged;
            OnValueChange();
        }

        /// <summary>
        /// called if the angle value is set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AngleChanged(object sender, EventArgs e)
        {
            //if the angle changes, the endpoint is calculated
            //from the current start point, length and angle
            this.LineElement.PropertyChanged -= LineElement_PropertyChanged;
            // The LineElement handler is detached around this, so the line's Angle notification
            // does not write Angle back. OfValue is then recomputed for the new angle; with
            // LengthRelative set, that rewrites Length and, through LengthChanged, the line's
            // length.
            this.LineElement.Angle = this.Angle.Value;
            this.OfValue = Utilities.CalcOfValue(this);
            this.LineElement.PropertyChanged += LineElement_PropertyChanged;
            OnValueChange();
        }

        /// <summary>
        /// called if the Z or Phi value is set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZPhiChanged(object sender, EventArgs e)
        {
            //if the value of this item is changed by the user,
            //the line item must be updated too
            this.LineElement.StartPoint = new Complex(Z.Value, Phi.Value, Complex.CoordType.POLAR);
            OnValueChange();
        }

        /// <summary>
        /// called if the R or X value is set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RXChanged(object sender, ContentChangedEventArgs e)
        {
            //if the value of this item is changed by the user,
            //the line item must be updated too
            this.LineElement.StartPoint = new Complex(R.Value, X.Value);
            OnValueChange();
            if (e.ChangedByUi == true)
            {
                RefreshLabel();
            }
        }
        #endregion

        #region Methods
        public override void LoadPosition(BaseTestLineElement tle)
        {
            base.LoadPosition(tle);
            // tle must be a DistanceTestLineElement; otherwise the cast gives null and this line
            // throws. Of is copied before OfValue: the Of setter recomputes OfValue from this
            // element, and the next line then overwrites it with tle's value.
            this.LengthRelative = (tle as DistanceTestLineElement).LengthRelative;
            this.Of = (tle as DistanceTestLineElement).Of;
            this.OfValue = (tle as DistanceTestLineElement).OfValue;
        }

        public override string ToString()
        {
            return string.Format("StartPoint: [ {0}<{1} ]( R: {2}, X: {3} ) Angle: {4}, Length: {5}", Z, Phi, R, X, Angle, Length);
        }

        public void Set_ZRelative_Of_OfTarget_Percent_From(DistanceTestLineElement tle)
        {
            // Copies the raw fields, so neither CalcOfValue nor the OfValue setter runs. With
            // Percent's handler detached, copying Percent leaves Length and the line unchanged.
            this.Percent.ValueChanged -= Percent_ValueChanged;
            this.LengthRelative = tle.LengthRelative;
            this.of = tle.of;
            this.ofValue = tle.OfValue;
            this.Percent.Value = tle.Percent.Value;
            this.Percent.ValueChanged += Percent_ValueChanged;
        }


        public override void RefreshLineItem()
        {
            // Reassigning each Content its own value makes any notification Content raises on
            // assignment run ZPhiChanged and LengthChanged again before the base refresh.
            Z.Value = Z.Value;
            Length.Value = Length.Value;
            base.RefreshLineItem();
        }

        #region ICloneable
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which clones LineElement and builds its
            // own Z, Phi, R, X and Percent.
            return new DistanceTestLineElement(this);
        }
        #endregion


        public void UpdatePercentOf()
        {
            // Recomputes OfValue through its setter, so Length or Percent is updated too,
            // according to LengthRelative.
            this.OfValue = Utilities.CalcOfValue(this);
        }

        public override void Dispose()
        {
            // Exceptions are swallowed; if base.Dispose throws, none of the handlers below are
            // detached. The LineElement handler is detached before LineElement is cleared, because
            // that detach needs the instance.
            try
            {
                base.Dispose();
                R.ValueChanged -= RXChanged;
                X.ValueChanged -= RXChanged;
                Z.ValueChanged -= ZPhiChanged;
                Phi.ValueChanged -= ZPhiChanged;
                Angle.ValueChanged -= AngleChanged;
                Length.ValueChanged -= LengthChanged;
                Percent.ValueChanged -= Percent_ValueChanged;
                this.LineElement.PropertyChanged -= LineElement_PropertyChanged;
                this.LineElement = null;
                Z.Dispose();
                R.Dispose();
                X.Dispose();
            }
            catch
            { }
        }

        #region IXmlProvider

        public override XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("DistanceTestLineElement"));
            // Z and Phi are not written; R and X hold the same start point in rectangular form.
            // The order LengthRelative, Of, OfValue matters on load: LengthRelative is in place
            // before Of runs its setter, and OfValue then replaces the computed value.
            element.Add(base.GetXml());
            element.Add(new XElement(XName.Get("LengthRelative"), this.LengthRelative));
            element.Add(new XElement(XName.Get("Of"), this.Of));
            element.Add(new XElement(XName.Get("OfValue"), this.OfValue));
            element.Add(new XElement(XName.Get("Percent"), this.Percent.GetXml()));
            element.Add(new XElement(XName.Get("R"), this.R.GetXml()));
            element.Add(new XElement(XName.Get("X"), this.X.GetXml()));
            element.Add(new XElement(XName.Get("UserComment"), this.UserComment.GetXml()));
            return element;
        }

        public override void LoadXml(XElement xElement)
        {
            String myType = "DistanceTestLineElement";
            try
            {
                // Only this exact element name is accepted. Any other name, or a null element
                // through the catch, is reported as an invalid element.
                if (xElement.Name == myType)
                {
                    // Children are read in document order, and a sibling that is not an element
                    // ends the walk.
                    for (XElement el = xElement.FirstNode as XElement; el != null; el = el.NextNode as XElement)
                    {
                        switch (el.Name.LocalName)
                        {
                            case "BaseTestLineElement": { base.LoadXml(el); break; }
                            case "LengthRelative": { this.LengthRelative = Utilities.ParseBool(el, myType, ErrorWarnings); break; }
                            // The Of setter recomputes OfValue, and with it Length or Percent,
                            // from whatever has been loaded so far.
                            case "Of": { this.Of = el.Value; break; }
                            // Written to the field, bypassing the setter, so the stored value
                            // replaces the one computed when Of was read, without recomputing
                            // Length or Percent.
                            case "OfValue": { ofValue = Utilities.ParseDouble(el, myType, ErrorWarnings); break; }
                            case "Percent":
                                {
                                    // Percent, R and X each accept either a nested Content element
                                    // or a plain number as the element's text.
                                    if (el.FirstNode is XElement)
                                        this.Percent.LoadXml(el.FirstNode as XElement);
                                    else
                                        this.Percent.Value = Utilities.ParseDouble(el, myType, ErrorWarnings);
                                }
                                break;
                            case "R":
                                {
                                    if (el.FirstNode is XElement)
                                        this.R.LoadXml(el.FirstNode as XElement);
                                    else
                                        this.R.Value = Utilities.ParseDouble(el, myType, ErrorWarnings);
                                    break;
                                }
                            case "X":
                                {
                                    if (el.FirstNode is XElement)
                                        this.X.LoadXml(el.FirstNode as XElement);
                                    else
                                        X.Value = Utilities.ParseDouble(el, myType, ErrorWarnings);
                                    break;
                                }
                            case "Reach":
                                this.Reach.LoadXml(el.FirstNode as XElement); break;
                            case "UserComment": { this.UserComment.LoadXml(el.FirstNode as XElement); break; }
                            default:
                                // Unknown children add a warning, and reading continues.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", myType, el.Name.LocalName, Utilities.GetPath(el), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                    return;
                }
                ErrorWarnings.Add(new ErrorWarning("Invalid element", myType
                             , xElement == null ? "" : xElement.Name.LocalName
                             , xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Any exception while reading, such as a failed parse or a null xElement, ends the
                // load with an invalid-element warning; children already read keep their values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", myType
                             , xElement == null ? "" : xElement.Name.LocalName
                             , xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));

            }
        }
        #endregion

        #region IErrorWarningProvider
        public override void ClearErrors()
        {
            // Clears the same parts that GetErrors collects: the base, Percent, R, X and the user
            // comment.
            base.ClearErrors();
            Percent.ClearErrors();
            R.ClearErrors();
            X.ClearErrors();
            UserComment.ClearErrors();

        }

        public override List<ErrorWarning> GetErrors()
        {
            // Starts from a copy of the base list, so appending here leaves the base's own list
            // unchanged.
            List<ErrorWarning> ex = new List<ErrorWarning>(base.GetErrors());
            ex.AddRange(Percent.GetErrors());
            ex.AddRange(R.GetErrors());
            ex.AddRange(X.GetErrors());
            ex.AddRange(UserComment.GetErrors());
            return ex;
        }
        #endregion
        #endregion


    }
}
