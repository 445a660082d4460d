/*
 * Models a synchronizer test as a line in a plane with DF on X and DV on Y, where both are offsets
 * taken against the reference system System1. Event handlers keep the geometric LineElement, the
 * StartPoint and FinalPoint system data, and the Angle and Length contents in step. Each handler
 * detaches the handler its own write would trigger, so an update does not bounce back. GetXml
 * wraps the base line's XML and each child object in named elements, and LoadXml reads them back
 * into the objects the constructor has already created.
 */
using QuareLia.Arithmetic;
using ZedGraph;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuareLia.Interfaces;
using SynchronizerSystemDataEventArgs = QuareLia.EventArguments.SynchronizerSystemDataEventArgs;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class SynchronizerTestLineElement : BaseTestLineElement, ICloneable, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region Methods (XML Provider)

        /// <summary>
        /// Each wrapper element holds the child object's own XML as its first node, which is the
        /// shape LoadXml expects; forReport is passed down to every wrapped child.
        /// </summary>
        public override XElement GetXml(bool forReport = false)//CB
        {
            XElement element = new XElement(XName.Get("SynchronizerTestLineElement"));
            element.Add(base.GetXml());

            element.Add(new XElement(XName.Get("GeneratorModel"), this.GeneratorModel.GetXml(forReport)));
            element.Add(new XElement(XName.Get("System1"), this.System1.GetXml(forReport)));
            element.Add(new XElement(XName.Get("StartPoint"), this.StartPoint.GetXml(forReport)));
            element.Add(new XElement(XName.Get("FinalPoint"), this.FinalPoint.GetXml(forReport)));
            element.Add(new XElement(XName.Get("WhenCBCloses"), this.WhenCBCloses.GetXml(forReport)));
            element.Add(new XElement(XName.Get("TAct"), this.TAct.GetXml(forReport)));
            element.Add(new XElement(XName.Get("TNom"), this.TNom.GetXml(forReport)));
            element.Add(new XElement(XName.Get("UserComment"), this.UserComment.GetXml(forReport)));

            return element;
        }

        public override void LoadXml(XElement xElement)
        {
            string SourceName = "SynchronizerTestLineElement";

            try
            {
                if (xElement.Name == SourceName)
                {
                    // A non-element first child, or a null xElement, throws here or at the name
                    // check and is reported through the catch as one "Invalid element" warning.
                    XElement child = (XElement)xElement.FirstNode;

                    while (child != null)
                    {
                        switch (child.Name.LocalName)
                        {
                            // OnCBCloseCommand is accepted and ignored, so it raises no "Unknown
                            // element" warning.
                            case "OnCBCloseCommand":
                                break;

                            case "BaseTestLineElement":
                                base.LoadXml(child);
                                break;

                            // Each child is loaded into the existing object, so GeneratorModel,
                            // the system data and the contents must have been created by the
                            // constructor before LoadXml runs.
                            case "GeneratorModel":
                                this.GeneratorModel.LoadXml(child.FirstNode as XElement);
                                break;

                            case "System1":
                                this.System1.LoadXml(child.FirstNode as XElement);
                                break;

                            case "StartPoint":
                                this.StartPoint.LoadXml(child.FirstNode as XElement);
                                break;

                            case "FinalPoint":
                                this.FinalPoint.LoadXml(child.FirstNode as XElement);
                                break;

                            case "WhenCBCloses":
                                this.WhenCBCloses.LoadXml(child.FirstNode as XElement);
                                break;

                            case "TAct":
                                this.TAct.LoadXml(child.FirstNode as XElement);
                                break;

                            case "TNom":
                                this.TNom.LoadXml(child.FirstNode as XElement);
                                break;

                            case "UserComment":
                                this.UserComment.LoadXml(child.FirstNode as XElement);
                                break;

                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", SourceName, child.Name.LocalName,
                                   Utilities.GetPath(child, "/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        child = child.NextNode as XElement;
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", SourceName, xElement == null ? "" : xElement.Name.LocalName,
                       xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", SourceName, xElement == null ? "" : xElement.Name.LocalName,
                   xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        public override void ClearErrors()
        {
            base.ClearErrors();

            this.GeneratorModel.ClearErrors();
            this.System1.ClearErrors();
            this.StartPoint.ClearErrors();
            this.FinalPoint.ClearErrors();
            this.WhenCBCloses.ClearErrors();
            this.TAct.ClearErrors();
            this.TNom.ClearErrors();
            this.UserComment.ClearErrors();
        }

        public override List<ErrorWarning> GetErrors()
        {
            // Copying the base errors into a new list means the children's warnings are appended
            // to that copy and not to the base list; the result lists the base first, then the
            // children in the order below.
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(base.GetErrors());

            errorWarnings.AddRange(this.GeneratorModel.GetErrors());
            errorWarnings.AddRange(this.System1.GetErrors());
            errorWarnings.AddRange(this.StartPoint.GetErrors());
            errorWarnings.AddRange(this.FinalPoint.GetErrors());
            errorWarnings.AddRange(this.WhenCBCloses.GetErrors());
            errorWarnings.AddRange(this.TAct.GetErrors());
            errorWarnings.AddRange(this.TNom.GetErrors());
            errorWarnings.AddRange(this.UserComment.GetErrors());

            return errorWarnings;
        }

        #endregion

        public SynchronizerTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {
            this.GeneratorModel = new SynchronizerGeneratorModel(xRioData, hardwareData, globalSetting);
            this.System1 = new SynchronizerSystemData(xRioData, hardwareData, globalSetting);
            this.StartPoint = new SynchronizerSystemData(xRioData, hardwareData, globalSetting);
            this.FinalPoint = new SynchronizerSystemData(xRioData, hardwareData, globalSetting);
            this.WhenCBCloses = new SynchronizerSystemData(xRioData, hardwareData, globalSetting);

            this.TAct = new Content(globalSetting, FormatTypes.Time, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na") { Tag = "TAct" };
            this.TNom = new Content(globalSetting, FormatTypes.Time, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na") { Tag = "TNom" };

            // System1 starts at the device's VNom and FNom. These writes come before its
            // ValueChanged subscription, so they do not call RefreshLabel.
            this.System1.V.Value = this.XRioData.XRio.Rio.Device.NominalValues.VNom;
            this.System1.F.Value = this.XRioData.XRio.Rio.Device.NominalValues.FNom;

            this.System1.ValueChanged += this.System1_ValueChanged;
            this.StartPoint.ValueChanged += this.StartPoint_ValueChanged;
            this.FinalPoint.ValueChanged += this.FinalPoint_ValueChanged;

            // The inherited Angle and Length push their edits into LineElement. This constructor
            // neither assigns LineElement nor subscribes to it; the coordinate constructors create
            // and subscribe it, and the copy constructor clones and subscribes it.
            this.Angle.ValueChanged += this.AngleChanged;
            this.Length.ValueChanged += this.LengthChanged;

            // WhenCBCloses is also set read-only and given the NumberWithEmptyandNowIsEmpty text
            // format, and no handler in this class writes to it.
            this.System1.SetReadOnly(true);

            this.WhenCBCloses.SetTextFormatType(TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty);
            this.WhenCBCloses.SetReadOnly(true);
        }

        /// <summary>
        /// Copy constructor used by Clone. The children replaced below are clones, so the handlers
        /// attached by this(...) stay on the discarded instances. The new System1, StartPoint and
        /// FinalPoint are subscribed again below.
        /// </summary>
        public SynchronizerTestLineElement(SynchronizerTestLineElement other)
            : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            this.UserComment.SText = other.UserComment.SText;

            // The clone is installed before Angle and Length are copied, so AngleChanged and
            // LengthChanged, attached by this(...), write those values into the cloned
            // LineElement. The FinalPoint that AngleChanged resyncs along the way is replaced by a
            // clone below.
            this.LineElement = (LineElement)other.LineElement.Clone();

            this.Angle.Value = other.Angle.Value;
            this.Length.Value = other.Length.Value;

            this.Ignore.Value = other.Ignore.Value;
            this.FaultType = other.FaultType;
            this.TestType = other.TestType;

            this.GeneratorModel = (SynchronizerGeneratorModel)other.GeneratorModel.Clone();

            this.System1 = (SynchronizerSystemData)other.System1.Clone();
            this.StartPoint = (SynchronizerSystemData)other.StartPoint.Clone();
            this.FinalPoint = (SynchronizerSystemData)other.FinalPoint.Clone();
            this.WhenCBCloses = (SynchronizerSystemData)other.WhenCBCloses.Clone();

            this.System1.ValueChanged += this.System1_ValueChanged;
            this.StartPoint.ValueChanged += this.StartPoint_ValueChanged;
            this.FinalPoint.ValueChanged += this.FinalPoint_ValueChanged;

            this.TAct = other.TAct.Clone();
            this.TNom = other.TNom.Clone();

            // Subscribed last, so LineElement changes made while copying are not routed into
            // StartPoint or FinalPoint.
            this.LineElement.PropertyChanged += this.LineElement_PropertyChanged;
        }

        public SynchronizerTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting,
            Complex startPoint, Complex endPoint, double ignore, int faulType, TestTypes testMode)
            : this(xRioData, hardwareData, globalSetting)
        {
            this.LineElement = new LineElement__StartPoint_EndPoint(startPoint, endPoint);
            this.LineElement.PropertyChanged += this.LineElement_PropertyChanged;

            // Reassigning after subscribing routes the points through LineElement_PropertyChanged.
            // With System1.F at 50, a start point of (0.2, 5) gives StartPoint DF 0.2, DV 5 and F
            // 50.2.
            this.LineElement.StartPoint = startPoint;
            this.LineElement.EndPoint = endPoint;

            // Only this overload sets Ignore; the other one keeps whatever value Ignore has after
            // construction.
            this.Ignore.Value = ignore;
            this.FaultType = faulType;
            this.TestType = testMode;
        }

        public SynchronizerTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting,
            Complex startPoint, Complex endPoint, int faulType, TestTypes testMode)
            : this(xRioData, hardwareData, globalSetting)
        {
            // As in the overload above, the points are reassigned after subscribing, so
            // StartPoint and FinalPoint are filled from the coordinates.
            this.LineElement = new LineElement__StartPoint_EndPoint(startPoint, endPoint);
            this.LineElement.PropertyChanged += this.LineElement_PropertyChanged;

            this.LineElement.StartPoint = startPoint;
            this.LineElement.EndPoint = endPoint;

            this.FaultType = faulType;
            this.TestType = testMode;
        }

        ~SynchronizerTestLineElement()
        {
        }

        #region Properties

        public SynchronizerGeneratorModel GeneratorModel { get; set; }

        /// <summary>
        /// Reference system: StartPoint and FinalPoint take their F from it, and changes to it only
        /// refresh the label.
        /// </summary>
        public SynchronizerSystemData System1 { get; set; }

        /// <summary>
        /// DF and DV hold this end's X and Y on the line, and F is kept as DF plus System1.F.
        /// </summary>
        public SynchronizerSystemData StartPoint { get; set; }

        public SynchronizerSystemData FinalPoint { get; set; }

        public SynchronizerSystemData WhenCBCloses { get; set; }

        public Content TAct { get; set; }

        public Content TNom { get; set; }

        #endregion

        #region Events

        private void LineElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "StartPoint":
                    // StartPoint_ValueChanged is detached so these writes do not call
                    // UpdatePosition, which would write the point straight back into LineElement.
                    this.StartPoint.ValueChanged -= this.StartPoint_ValueChanged;

                    this.StartPoint.DF.Value = this.LineElement.StartPoint.X;
                    this.StartPoint.DV.Value = this.LineElement.StartPoint.Y;
                    // F is absolute: with System1.F at 50, a start X of 0.1 gives F 50.1.
                    this.StartPoint.F.Value = this.StartPoint.DF.Value + this.System1.F.Value;

                    // UpdateValue then recomputes StartPoint's remaining values against System1,
                    // as it would for a DV change.
                    this.StartPoint.UpdateValue(false, this.System1, SynchronizerProperties.DV);
                    this.StartPoint.ValueChanged += this.StartPoint_ValueChanged;
                    break;

                case "Angle":
                    // If AngleChanged stayed attached, writing Angle would push the value back
                    // into LineElement and call OnValueChange again.
                    this.Angle.ValueChanged -= this.AngleChanged;
                    this.Angle.Value = this.LineElement.Angle;
                    this.Angle.ValueChanged += this.AngleChanged;
                    break;

                case "Length":
                    // The same guard applies to Length and LengthChanged.
                    this.Length.ValueChanged -= this.LengthChanged;
                    this.Length.Value = this.LineElement.Length;
                    this.Length.ValueChanged += this.LengthChanged;
                    break;

                case "EndPoint":
                    // The end point is handled like the start point. Angle and Length are
                    // refreshed as well because both follow from the end point, and their handlers
                    // stay detached while both are written.
                    this.FinalPoint.ValueChanged -= this.FinalPoint_ValueChanged;

                    this.FinalPoint.DF.Value = this.LineElement.EndPoint.X;
                    this.FinalPoint.DV.Value = this.LineElement.EndPoint.Y;
                    this.FinalPoint.F.Value = this.FinalPoint.DF.Value + this.System1.F.Value;

                    this.FinalPoint.UpdateValue(false, this.System1, SynchronizerProperties.DV);
                    this.FinalPoint.ValueChanged += this.FinalPoint_ValueChanged;

                    this.Angle.ValueChanged -= this.AngleChanged;
                    this.Length.ValueChanged -= this.LengthChanged;
                    this.Angle.Value = this.LineElement.Angle;
                    this.Length.Value = this.LineElement.Length;
                    this.Length.ValueChanged += this.LengthChanged;
                    this.Angle.ValueChanged += this.AngleChanged;
                    break;
            }
        }

        private void System1_ValueChanged(object sender, SynchronizerSystemDataEventArgs e)
        {
            // StartPoint and FinalPoint are not recomputed here; they keep their stored F until
            // their own next update.
            this.RefreshLabel();
        }

        private void StartPoint_ValueChanged(object sender, SynchronizerSystemDataEventArgs e)
        {
            // Detached so that the writes UpdateValue makes do not re-enter this handler.
            this.StartPoint.ValueChanged -= this.StartPoint_ValueChanged;

            this.StartPoint.UpdateValue(false, this.System1, e.ChangedProperty);

            this.StartPoint.ValueChanged += this.StartPoint_ValueChanged;

            // UpdatePosition sets both LineElement points. Any StartPoint event that follows
            // detaches this handler while copying the values back, which ends the round trip.
            this.UpdatePosition();
        }

        private void FinalPoint_ValueChanged(object sender, SynchronizerSystemDataEventArgs e)
        {
            this.FinalPoint.ValueChanged -= this.FinalPoint_ValueChanged;

            this.FinalPoint.UpdateValue(false, this.System1, e.ChangedProperty);

            this.FinalPoint.ValueChanged += this.FinalPoint_ValueChanged;

            // As with the start point, any EndPoint event raised by UpdatePosition also refreshes
            // Angle and Length.
            this.UpdatePosition();
        }

        private void LengthChanged(object sender, EventArgs e)
        {
            // LineElement_PropertyChanged stays attached here. Any Length or EndPoint event this
            // write raises comes back through it, and it detaches LengthChanged before writing
            // Length.
            this.LineElement.Length = this.Length.Value;

            this.OnValueChange();
        }

        /// <summary>
        /// The handler is detached while the angle is written; FinalPoint, Angle and Length are
        /// then resynced from the LineElement's end point.
        /// </summary>
        private void AngleChanged(object sender, EventArgs e)
        {
            this.LineElement.PropertyChanged -= this.LineElement_PropertyChanged;
            this.LineElement.Angle = this.Angle.Value;
            this.LineElement.PropertyChanged += this.LineElement_PropertyChanged;
            // Called directly because no event could reach the handler while it was detached.
            this.LineElement_PropertyChanged(this.LineElement, new PropertyChangedEventArgs("EndPoint"));

            this.OnValueChange();
        }

        #endregion

        private void UpdatePosition()
        {
            // Both points are rewritten on every call, whichever one changed, with DF as X and DV
            // as Y.
            this.LineElement.StartPoint = new PointPair(this.StartPoint.DF.Value, this.StartPoint.DV.Value);
            this.LineElement.EndPoint = new PointPair(this.FinalPoint.DF.Value, this.FinalPoint.DV.Value);

            this.OnValueChange();
        }

        public override string ToString()
        {
            return "StartPoint: " + this.StartPoint.ToString() + "\nEndPoint: [" + "When CB closes: " + this.WhenCBCloses.ToString();
        }

        public override void RefreshLineItem()
        {
            // Writing Length to itself means any ValueChanged it raises passes the value through
            // LengthChanged into LineElement before the base refresh.
            this.Length.Value = this.Length.Value;

            base.RefreshLineItem();
        }

        public override object Clone()
        {
            // Returns a new element built by the copy constructor, with its own handlers attached.
            return new SynchronizerTestLineElement(this);
        }

        public override void Dispose()
        {
            try
            {
                base.Dispose();

                // The handler is detached before LineElement is dropped, so the geometry no longer
                // calls into this element. Exceptions anywhere here are swallowed, and the
                // remaining steps are skipped.
                this.LineElement.PropertyChanged -= this.LineElement_PropertyChanged;
                this.LineElement = null;

                this.System1.Dispose();
                this.WhenCBCloses.Dispose();
                this.TAct.Dispose();
                this.TNom.Dispose();
            }
            catch { }
        }
    }
}
