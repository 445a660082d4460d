/*
 * Holds the settings and results of one meter test point as a set of Content values and a
 * DetailsTestPointElement, layered on the base test point element. The constructor creates each
 * value with its format type and tag, and subscribes to Details.Changed; Dispose undoes that
 * subscription and releases the children. GetXml wraps each child in an element named after its
 * property, and LoadXml matches children by name and reads each wrapped Content from the wrapper's
 * first node, so child order in the XML does not matter. ClearErrors and GetErrors walk the base
 * and every child in one fixed order.
 */
#region using

using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

#endregion

namespace QuareLia.DataManager {
    /// <summary>
    /// Class representing the data needed by one meter test.
    /// </summary>
    public class MeterTestPointElement : BaseTestPointElement, IDisposable {
        #region Con-/Destructor

        /// <summary>
        /// Initialization of the data representation of a meter test.
        /// </summary>
        /// <param name="xRioData">The ARM to be tested</param>
        /// <param name="hardwareData">The chosen hardware configuration</param>
        /// <param name="globalSetting">The global settings</param>
        public MeterTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting) {
            // Load is the default mode until LoadXml finds a TestMode element.
            this.TestMode = MeterTestMode.Load;

            // Each Content shares the global settings and the xRio container. Its Tag is a label
            // separate from the XML element name, for example EnergyNom is tagged "ENom".
            this.VoltageLN = new Content(GlobalSetting, FormatTypes.Voltage, xRioData) { Tag = "VoltageLN" };
            this.VoltageLL = new Content(GlobalSetting, FormatTypes.Voltage, xRioData) { Tag = "VoltageLL" };
            this.Current = new Content(GlobalSetting, FormatTypes.Current, xRioData) { Tag = "Current" };
            // Min and Max allow a full turn in either direction, so -90 and 270 are both accepted.
            this.PowerAngle = new Content(GlobalSetting, FormatTypes.Angle, xRioData) { Tag = "PowerAngle", Min = -360, Max = 360 };
            this.Icreep = new Content(GlobalSetting, FormatTypes.Current, xRioData) { Tag = "Icreep" };
            this.SinCosPhi = new Content(GlobalSetting, FormatTypes.Current, xRioData) { Tag = "SinCosPhi" };
            this.Tolerance = new Content(GlobalSetting, FormatTypes.Percent_Dev, xRioData) { Tag = "Tolerance" };
            this.PauseTest = false;
            // Details is built from the same inputs as this element, so both see the same
            // container and hardware.
            this.Details = new DetailsTestPointElement(xRioData, hardwareData, GlobalSetting);
            this.Time = new Content(GlobalSetting, FormatTypes.Time, xRioData) { Tag = "Time" };
            // Pulse and energy counts are read-only integer factors, unlike the editable test
            // settings above.
            this.PulsesNom = new Content(GlobalSetting, FormatTypes.Factor_Integer, xRioData) { ReadOnly = true, Tag = "PulsesNom" };
            this.PulsesAct = new Content(GlobalSetting, FormatTypes.Factor_Integer, xRioData) { ReadOnly = true, Tag = "PulsesAct" };
            this.EnergyNom = new Content(GlobalSetting, FormatTypes.Factor_Integer, xRioData) { ReadOnly = true, Tag = "ENom" };
            this.EnergyAct = new Content(GlobalSetting, FormatTypes.Factor_Integer, xRioData) { ReadOnly = true, Tag = "EAct" };
            // This Content uses a different constructor and gets no Tag.
            this.MeasuredQuantityContent = new Content(string.Empty, xRioData, true);

            // Dispose removes this subscription, so the two must stay paired.
            this.Details.Changed += this.Details_Changed;
        }

        /// <summary>
        /// Initialization of the data representation of a meter test.
        /// </summary>
        /// <param name="xRioData">The ARM to be tested</param>
        /// <param name="hardwareData">The chosen hardware configuration</param>
        /// <param name="globalSetting">The global settings</param>
        /// <param name="faultType">The error type used (angle error 1-4, amplitude error)</param>
        public MeterTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, int faultType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting) {
            // The chained constructor has already built every child before FaultType and TestType
            // are set.
            this.FaultType = faultType;
            this.TestType = testType;
        }

        /// <summary>
        /// destructor of <see cref="MeterTestPointElement"/>
        /// </summary>
        ~MeterTestPointElement() {
        }

        #endregion

        #region Properties

        #region standard settings

        /// <summary>
        /// Gets or sets the meter test mode
        /// </summary>
        public MeterTestMode TestMode { get; set; }

        /// <summary>
        /// Gets or sets the measurement voltage in volt
        /// </summary>
        public Content VoltageLN { get; set; }

        /// <summary>
        /// Gets or sets the measurement voltage in volt
        /// </summary>
        public Content VoltageLL { get; set; }

        /// <summary>
        /// Gets or sets the measurement current in ampere
        /// </summary>
        public Content Current { get; set; }

        /// <summary>
        /// Gets or sets the angle of PowerAngle in degree
        /// </summary>
        public Content PowerAngle { get; set; }

        /// <summary>
        /// Gets or sets the creep current
        /// </summary>
        public Content Icreep { get; set; }

        /// <summary>
        /// Gets or sets the sin/cos phi value
        /// </summary>
        public Content SinCosPhi { get; set; }

        /// <summary>
        /// Gets or sets the Error tolerance of error measurement in % 
        /// </summary>
        public Content Tolerance { get; set; }

        /// <summary>
        /// Gets or sets whether the test is paused
        /// </summary>
        public bool PauseTest { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="DetailsTestPointElement"/>
        /// </summary>
        public DetailsTestPointElement Details { get; set; }

        /// <summary>
        /// Gets or sets the test duration
        /// </summary>
        public Content Time { get; set; }

        /// <summary>
        /// Gets or sets the pulses nominal
        /// </summary>
        public Content PulsesNom { get; set; }

        /// <summary>
        /// Gets or sets the  energy nominal
        /// </summary>
        public Content EnergyNom { get; set; }

        /// <summary>
        /// Gets or sets the pulses actual
        /// </summary>
        public Content PulsesAct { get; set; }

        /// <summary>
        /// Gets or sets the  energy actual
        /// </summary>
        public Content EnergyAct { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the error result as <see cref="Content"/>
        /// </summary>
        public Content MeasuredQuantityContent { get; set; }

        #endregion

        #region Event handler

        /// <summary>
        /// Called if changed.
        /// </summary>
        private void Details_Changed(object sender, EventArguments.PropertyChangedEventArgs e) {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Return the measurement data as csv row
        /// </summary>
        public override string ToString() {
            // Only four values are joined, each formatted through Content's own ToString;
            // VoltageLL and the results are left out of the row.
            return string.Format("{0},{1},{2},{3}", this.VoltageLN, this.Current, this.PowerAngle, this.Time);
        }

        /// <summary>
        /// Base cleanup runs first, then the handler is detached before Details is disposed. Any
        /// exception is swallowed, and every step after the failing one is skipped.
        /// </summary>
        public override void Dispose() {
            try { 
                base.Dispose();
                this.Details.Changed -= this.Details_Changed;

                this.VoltageLN.Dispose();
                this.VoltageLL.Dispose();
                this.Current.Dispose();
                this.PowerAngle.Dispose();
                this.Icreep.Dispose();
                this.SinCosPhi.Dispose();
                this.Tolerance.Dispose();
                this.Details.Dispose();
                this.Time.Dispose();
                this.PulsesNom.Dispose();
                this.PulsesAct.Dispose();
                this.EnergyNom.Dispose();
                this.EnergyAct.Dispose();
            }
            catch {
            }
        }
        /// <summary>
        /// Returns the XML-representation of this instance.
        /// </summary>
        /// <param name="forReport">if set to <c>true</c> [for report].</param>
        /// <returns>The resulting XML or null, if no data contained.</returns>
        public override System.Xml.Linq.XElement GetXml(bool forReport = false) {
            // The root name must match the elementName that LoadXml checks, or reloading only
            // records a warning.
            XElement eMeterTestPointElement = new XElement(XName.Get("MeterTestPointElement"));

            // Children are always written with false, whatever forReport is.
            eMeterTestPointElement.Add(base.GetXml(false));
            // The enum name is stored as text so that Enum.Parse in LoadXml can restore it.
            eMeterTestPointElement.Add(new XElement(XName.Get("TestMode"), this.TestMode.ToString()));
            // The Content's XML becomes the wrapper's only child; LoadXml depends on it being the
            // first node.
            eMeterTestPointElement.Add(new XElement(XName.Get("VoltageLN"), this.VoltageLN.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("VoltageLL"), this.VoltageLL.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("Current"), this.Current.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("PowerAngle"), this.PowerAngle.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("Icreep"), this.Icreep.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("SinCosPhi"), this.SinCosPhi.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("Tolerance"), this.Tolerance.GetXml(false)));
            // The bool becomes element text and is read back with Utilities.ParseBool.
            eMeterTestPointElement.Add(new XElement(XName.Get("PauseTest"),this.PauseTest));
            eMeterTestPointElement.Add(new XElement(XName.Get("Details"), this.Details.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("Time"), this.Time.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("PulsesNom"), this.PulsesNom.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("EnergyNom"), this.EnergyNom.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("PulsesAct"), this.PulsesAct.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("EnergyAct"), this.EnergyAct.GetXml(false)));
            eMeterTestPointElement.Add(new XElement(XName.Get("MeasuredQuantityContent"), this.MeasuredQuantityContent.GetXml(false)));
            // UserComment is not set up in this class, but it is saved, loaded and error-checked
            // alongside the others.
            eMeterTestPointElement.Add(new XElement(XName.Get("UserComment"), this.UserComment.GetXml(false)));
            return eMeterTestPointElement;
        }

        /// <summary>
        /// Reads this instance from the specified XML-Representation.
        /// </summary>
        /// <param name="xElement">The XML-Element.</param>
        public override void LoadXml(System.Xml.Linq.XElement xElement) {
            // This name is used both for the root check and as the source in every warning.
            string elementName = "MeterTestPointElement";
            try {
                // Comparing to a string matches only an unqualified name. A null xElement throws
                // here, and the catch reports it with an empty name and path.
                if(xElement.Name == elementName) {
                    // Each child is cast to XElement, so a text or comment node between elements
                    // throws. The catch then ends the loop, but children read earlier keep their
                    // loaded values. An empty element gives a null FirstNode and the loop does not
                    // run.
                    for(XElement e = (XElement)xElement.FirstNode; e != null; e = (XElement)e.NextNode) {
                        switch(e.Name.LocalName) {
                            case "BaseTestPointElement":
                                // Unlike the other cases, the whole child is handed on, not its
                                // first node.
                                base.LoadXml(e);
                                break;
                            case "TestMode":
                                // An unknown mode name makes Enum.Parse throw, which stops loading
                                // the remaining children.
                                this.TestMode = (MeterTestMode)System.Enum.Parse(typeof(MeterTestMode), e.Value);
                                break;
                            case "VoltageLN":
                                // The wrapper's first node goes to the Content; as XElement yields
                                // null if that node is not an element.
                                this.VoltageLN.LoadXml(e.FirstNode as XElement);
                                break;
                            case "VoltageLL":
                                this.VoltageLL.LoadXml(e.FirstNode as XElement);
                                break;
                            case "Current":
                                this.Current.LoadXml(e.FirstNode as XElement);
                                break;
                            case "PowerAngle":
                                this.PowerAngle.LoadXml(e.FirstNode as XElement);
                                break;
                            case "Icreep":
                                this.Icreep.LoadXml(e.FirstNode as XElement);
                                break;
                            case "SinCosPhi":
                                this.SinCosPhi.LoadXml(e.FirstNode as XElement);
                                break;
                            case "Tolerance":
                                this.Tolerance.LoadXml(e.FirstNode as XElement);
                                break;
                            case "PauseTest":
                                // ParseBool is given this element's name and warning list.
                                this.PauseTest = Utilities.ParseBool(e, elementName, this.ErrorWarnings);
                                break;
                            case "Details":
                                this.Details.LoadXml(e.FirstNode as XElement);
                                break;
                            case "Time":
                                this.Time.LoadXml(e.FirstNode as XElement);
                                break;
                            case "PulsesNom":
                                this.PulsesNom.LoadXml(e.FirstNode as XElement);
                                break;
                            case "EnergyNom":
                                this.EnergyNom.LoadXml(e.FirstNode as XElement);
                                break;
                            case "PulsesAct":
                                this.PulsesAct.LoadXml(e.FirstNode as XElement);
                                break;
                            case "EnergyAct":
                                this.EnergyAct.LoadXml(e.FirstNode as XElement);
                                break;
                            case "MeasuredQuantityContent":
                                this.MeasuredQuantityContent.LoadXml(e.FirstNode as XElement);
                                break;
                            case "UserComment":
                                this.UserComment.LoadXml(e.FirstNode as XElement);
                                break;
                            default:
                                // Unrecognised children are recorded as warnings and loading goes
                                // on with the next sibling.
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, e.Name.LocalName, e.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                } else {
                    // A wrongly named root loads nothing and leaves exactly one warning.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch {
                // Any exception during loading gives the same single warning as a wrong root name.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears all errors.
        /// </summary>
        public override void ClearErrors() {
            // The base is cleared first, then each child in the same order GetErrors collects
            // them.
            base.ClearErrors();
            this.VoltageLN.ClearErrors();
            this.VoltageLL.ClearErrors();
            this.Current.ClearErrors();
            this.PowerAngle.ClearErrors();
            this.Icreep.ClearErrors();
            this.SinCosPhi.ClearErrors();
            this.Tolerance.ClearErrors();
            this.Details.ClearErrors();
            this.Time.ClearErrors();
            this.PulsesNom.ClearErrors();
            this.EnergyNom.ClearErrors();
            this.PulsesAct.ClearErrors();
            this.EnergyAct.ClearErrors();
            this.MeasuredQuantityContent.ClearErrors();
            this.UserComment.ClearErrors();
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <returns>List&lt;ErrorWarning&gt;.</returns>
        public override List<ErrorWarning> GetErrors() {
            // The result is a new list starting with the base errors. Children are appended in
            // ClearErrors' order, so a caller can add to or remove from it without changing this
            // element.
            List<ErrorWarning> errors = new List<ErrorWarning>(base.GetErrors());
            errors.AddRange(this.VoltageLN.GetErrors());
            errors.AddRange(this.VoltageLL.GetErrors());
            errors.AddRange(this.Current.GetErrors());
            errors.AddRange(this.PowerAngle.GetErrors());
            errors.AddRange(this.Icreep.GetErrors());
            errors.AddRange(this.SinCosPhi.GetErrors());
            errors.AddRange(this.Tolerance.GetErrors());
            errors.AddRange(this.Details.GetErrors());
            errors.AddRange(this.Time.GetErrors());
            errors.AddRange(this.PulsesNom.GetErrors());
            errors.AddRange(this.EnergyNom.GetErrors());
            errors.AddRange(this.PulsesAct.GetErrors());
            errors.AddRange(this.EnergyAct.GetErrors());
            errors.AddRange(this.MeasuredQuantityContent.GetErrors());
            errors.AddRange(this.UserComment.GetErrors());
            return errors;
        }

        #endregion
    }
}
