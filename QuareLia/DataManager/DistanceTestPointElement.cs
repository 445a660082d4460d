/*
 * Holds one distance-protection test point whose impedance is kept in two linked forms, magnitude
 * Z with angle Phi and the components R and X, plus Percent of a reference value OfValue. The base
 * class's Position is the shared state. Each ValueChanged handler recomputes Position and the
 * other forms, detaching the handlers it would trigger and reattaching them afterwards so an edit
 * does not bounce back. ZRelative decides whether Percent follows Z or Z follows Percent. Zone
 * flags, ITest and VTest travel alongside, and the whole point is written to and read from XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using QuareLia.ComponentModel;

using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Test point with R and X data as distance to fault data type
    /// </summary>
    public class DistanceTestPointElement : BaseTestPointElement
    {
        public DistanceTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData,
                                        GlobalSetting globalSetting) : base(xRioData, hardwareData, globalSetting)
        {
            Z = new Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData)
            {
                Tag = "Z"
            };

            Phi = new Content(this.GlobalSetting, FormatTypes.Angle, this.XRioData,
                              TypeOfTextNumbers.NumberWithoutEmpty, 0d, 360d, -360d)
            {
                Tag = "Phi"
            };

            R = new Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData)
            {
                Tag = "R"
            };

            X = new Content(this.GlobalSetting, FormatTypes.Impedance, this.XRioData)
            {
                Tag = "X"
            };

            ITest = new Content(this.GlobalSetting, FormatTypes.Current, this.XRioData)
            {
                ReadOnly = true,
                Tag = "ITest"
            };

            VTest = new Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData)
            {
                ReadOnly = true,
                Tag = "VTest"
            };

            Percent = new Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData)
            {
                Tag = "Percent"
            };

            ZoneIndex = -1;
            // Of is set before the handlers below are attached, so the OfValue recomputation it
            // triggers (with ZRelative still false) writes Percent from Z without
            // Percent_ValueChanged writing Z back.
            Of = "Line length";
            SelectedShotTestType = "Normal";
            ZRelative = false;

            R.ValueChanged += RX_ValueChanged;
            X.ValueChanged += RX_ValueChanged;
            Z.ValueChanged += Z_ValueChanged;
            Phi.ValueChanged += Phi_ValueChanged;
            Percent.ValueChanged += Percent_ValueChanged;

            PositionValueChanged += DistanceTestPointElement_PositionValueChanged;

            ZoneInfo_InZone = new List<bool>();
            ZoneInfo_InTol = new List<bool>();

            // The lists are sized from the zones enabled at construction; call
            // UpdateZoneInfoDataTable again if that count changes.
            UpdateZoneInfoDataTable();
        }

        public DistanceTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting,
                                        Complex c, int faultType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting)
        {
            // The chained constructor has already attached the position handler, so any
            // PositionValueChanged raised by this assignment fills Z, Phi, R, X and Percent.
            Position = (PointPair)c;
            FaultType = faultType;
            TestType = testType;
        }

        ~DistanceTestPointElement()
        {
        }

        #region Properties

        [PropertyDescription("Z", "", "")]
        public Content Z { get; set; }

        [PropertyDescription("Phi", "", "")]
        public Content Phi { get; set; }

        [PropertyDescription("R", "", "")]
        public Content R { get; set; }

        [PropertyDescription("X", "", "")]
        public Content X { get; set; }

        [PropertyDescription("ITest", "", "")]
        public Content ITest { get; set; }

        [PropertyDescription("VTest", "", "")]
        public Content VTest { get; set; }

        /// <summary>
        /// When true, Percent is the input and the OfValue setter derives Z from it; when false, Z
        /// is the input and Percent is derived.
        /// </summary>
        [PropertyDescription("ZRelative", "", "")]
        public bool ZRelative { get; set; }

        [PropertyDescription("Percent", "", "")]
        public Content Percent { get; set; }

        public Content ShotTestType { get; set; }

        [PropertyDescription("Of", "", "")]
        public string Of
        {
            get { return of; }
            // The field is stored before CalcOfValue runs because that call receives this whole
            // element; the result goes through the OfValue setter and so also rewrites Z or
            // Percent.
            set
            {
                of = value;
                OfValue = Utilities.CalcOfValue(this);
            }
        }
        private string of;

        public string SelectedShotTestType { get; set; }

        public double OfValue
        {
            get { return ofValue; }
            // With ZRelative true, Percent 50 and OfValue 20 give Z = 10; with it false, Z 5 and
            // OfValue 20 give Percent = 25. The handler on the written content then fires as
            // usual.
            set
            {
                ofValue = value;

                if (ZRelative)
                    Z.Value = Percent.Value * OfValue / 100;
                else
                    Percent.Value = Z.Value / OfValue * 100;
            }
        }
        private double ofValue;

        /// <summary>
        /// One flag per enabled zone plus a final reach entry, as built by UpdateZoneInfoDataTable;
        /// LoadXml replaces the contents with whatever count was saved.
        /// </summary>
        public List<bool> ZoneInfo_InZone { get; set; }

        public List<bool> ZoneInfo_InTol { get; set; }

        public bool ZoneInfoStartingNotripping { get; set; }

        #endregion Properties

        #region Methods

        #region Value Changed Event

        /// <summary>
        /// Copies Position into all four forms with every content handler detached, so none of
        /// these writes recomputes Position. Example: Position (3, 4) gives R 3, X 4, Z 5 and Phi
        /// the angle of that complex value; with OfValue 10, Percent becomes 50.
        /// </summary>
        private void DistanceTestPointElement_PositionValueChanged(object sender, EventArgs e)
        {
            R.ValueChanged -= RX_ValueChanged;
            X.ValueChanged -= RX_ValueChanged;
            Z.ValueChanged -= Z_ValueChanged;
            Phi.ValueChanged -= Phi_ValueChanged;
            Percent.ValueChanged -= Percent_ValueChanged;

            Z.Value = ((Complex)Position).Magnitude;
            Phi.Value = ((Complex)Position).Angle;
            R.Value = Position.X;
            X.Value = Position.Y;

            // The backing field is written instead of OfValue so the ZRelative branch of its
            // setter cannot overwrite the Z just copied from Position.
            ofValue = Utilities.CalcOfValue(this);
            Percent.Value = Z.Value / OfValue * 100;

            Percent.ValueChanged += Percent_ValueChanged;
            R.ValueChanged += RX_ValueChanged;
            X.ValueChanged += RX_ValueChanged;
            Z.ValueChanged += Z_ValueChanged;
            Phi.ValueChanged += Phi_ValueChanged;
        }

        /// <summary>
        /// Keeps Phi and rebuilds Position from the new Z with the three-argument Complex
        /// constructor, then derives R, X and Percent from it. The RX and Percent handlers are
        /// detached so their writes do not feed back. The position handler is detached as well, and
        /// PositionValueChanged is raised once at the end, after all forms agree.
        /// </summary>
        private void Z_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            R.ValueChanged -= RX_ValueChanged;
            X.ValueChanged -= RX_ValueChanged;
            Percent.ValueChanged -= Percent_ValueChanged;
            PositionValueChanged -= DistanceTestPointElement_PositionValueChanged;

            Position = (PointPair)new Complex(Z.Value, Phi.Value, 0);
            R.Value = Position.X;
            X.Value = Position.Y;

            Percent.Value = Z.Value / OfValue * 100;

            PositionValueChanged += DistanceTestPointElement_PositionValueChanged;
            Percent.ValueChanged += Percent_ValueChanged;
            R.ValueChanged += RX_ValueChanged;
            X.ValueChanged += RX_ValueChanged;

            OnPositionValueChanged();
        }

        /// <summary>
        /// OfValue is recomputed first because CalcOfValue receives this element with the new Phi.
        /// When ZRelative is true, its setter rewrites Z (Z handler detached) before Position is
        /// built from Z and Phi. When false, it sets Percent, whose handler stays attached and
        /// writes Z back as Percent × OfValue / 100.
        /// </summary>
        private void Phi_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            R.ValueChanged -= RX_ValueChanged;
            X.ValueChanged -= RX_ValueChanged;
            Z.ValueChanged -= Z_ValueChanged;
            PositionValueChanged -= DistanceTestPointElement_PositionValueChanged;

            OfValue = Utilities.CalcOfValue(this);
            Position = (PointPair)new Complex(Z.Value, Phi.Value, 0);
            R.Value = Position.X;
            X.Value = Position.Y;

            PositionValueChanged += DistanceTestPointElement_PositionValueChanged;
            R.ValueChanged += RX_ValueChanged;
            X.ValueChanged += RX_ValueChanged;
            Z.ValueChanged += Z_ValueChanged;

            OnPositionValueChanged();
        }

        /// <summary>
        /// Example: Percent 80 with OfValue 10 sets Z to 8. The Z handler then moves Position, R
        /// and X and recomputes Percent with this handler detached, so the chain stops there.
        /// </summary>
        private void Percent_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            Z.Value = Percent.Value * OfValue / 100.0;        
        }

        /// <summary>
        /// Unlike the Z and Phi handlers, this one leaves the position handler attached, so Z, Phi
        /// and Percent follow whenever the Position assignment raises PositionValueChanged. The
        /// label is refreshed only for edits flagged ChangedByUi.
        /// </summary>
        private void RX_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            Position = (PointPair)new Complex(R.Value, X.Value);

            if (e.ChangedByUi == true)
                RefreshLabel();
        }

        #endregion Value Changed Event

        /// <summary>
        /// Rebuilds both lists with fresh false flags, one per zone counted with OnlyEnabledItems
        /// and then one more for the reach. Example: three enabled zones give four entries in each
        /// list. Earlier flags are discarded, not resized.
        /// </summary>
        public void UpdateZoneInfoDataTable()
        { 
            ZoneInfo_InZone = new List<bool>();
            ZoneInfo_InTol = new List<bool>();

            //act zones + reverse
            for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
            {
                ZoneInfo_InZone.Add(false);
                ZoneInfo_InTol.Add(false);
            }

            //reach
            ZoneInfo_InZone.Add(false);
            ZoneInfo_InTol.Add(false);
        }

        public override string ToString()
        {
            return string.Format("[ {0}<{1} ]( R: {2}, X: {3} )", Z, Phi, R, X);
        }

        /// <summary>
        /// Copies the percent settings of tpe without touching this point's Z or Position. The
        /// Percent handler is detached so Percent does not rewrite Z, and of and ofValue go to the
        /// backing fields so neither CalcOfValue nor the OfValue setter runs.
        /// </summary>
        public void Set_ZRelative_Of_OfTarget_Percent_From(DistanceTestPointElement tpe)
        {
            Percent.ValueChanged -= Percent_ValueChanged;

            ZRelative = tpe.ZRelative;
            of = tpe.of;
            SelectedShotTestType = tpe.SelectedShotTestType;
            ofValue = tpe.OfValue;
            Percent.Value = tpe.Percent.Value;

            Percent.ValueChanged += Percent_ValueChanged;
        }

        /// <summary>
        /// Refresh method that can be used by user after change Distance TestPoint items
        /// </summary>
        public override void RefreshLineItem()
        {
            // Self-assignment of R; if Content raises ValueChanged on it, RX_ValueChanged rebuilds
            // Position from the current R and X.
            R.Value = R.Value;
        }

        public void UpdatePercentOf()
        {
            // Goes through the OfValue setter, so Z or Percent is re-derived according to
            // ZRelative.
            OfValue = Utilities.CalcOfValue(this);
        }

        #region IDisposable

        /// <summary>
        /// Handlers are detached before the contents are disposed. An exception at any step skips
        /// the remaining steps and is discarded by the catch.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();

                R.ValueChanged -= RX_ValueChanged;
                X.ValueChanged -= RX_ValueChanged;
                Z.ValueChanged -= Z_ValueChanged;
                Phi.ValueChanged -= Phi_ValueChanged;
                Percent.ValueChanged -= Percent_ValueChanged;
                PositionValueChanged -= DistanceTestPointElement_PositionValueChanged;

                Z.Dispose();
                R.Dispose();
                X.Dispose();
                Phi.Dispose();
                Percent.Dispose();
                ITest.Dispose();
                VTest.Dispose();
            }
            catch { }
        }

        #endregion IDisposable

        #region IXMLProvider

        public override XElement GetXml(bool forReport=false)
        {
            // The base state is nested as a child, which LoadXml recognises by the name
            // BaseTestPointElement. Each Content writes its XML inside a wrapper named after it,
            // and plain values are written as text.
            XElement distanceTestPointElement = new XElement(XName.Get("DistanceTestPointElement"));

            distanceTestPointElement.Add(base.GetXml());

            distanceTestPointElement.Add(new XElement(XName.Get("ITest"), ITest.GetXml()));
            distanceTestPointElement.Add(new XElement(XName.Get("Percent"), Percent.GetXml()));
            distanceTestPointElement.Add(new XElement(XName.Get("Of"), Of));
            distanceTestPointElement.Add(new XElement(XName.Get("OfValue"), OfValue));
            distanceTestPointElement.Add(new XElement(XName.Get("R"), R.GetXml()));
            distanceTestPointElement.Add(new XElement(XName.Get("VTest"), VTest.GetXml()));
            distanceTestPointElement.Add(new XElement(XName.Get("X"), X.GetXml()));
            distanceTestPointElement.Add(new XElement(XName.Get("Phi"), Phi.GetXml()));
            distanceTestPointElement.Add(new XElement(XName.Get("ZRelative"), ZRelative));
            distanceTestPointElement.Add(new XElement(XName.Get("SelectedShotTestType"), SelectedShotTestType));

            distanceTestPointElement.Add(new XElement(XName.Get("UserComment"), UserComment.GetXml()));

            // Flags are written as info elements in list order, so their positions line up with
            // zone order on reload.
            distanceTestPointElement.Add(new XElement(XName.Get("ZoneInfo_InTol"),
            from zoneInfo in ZoneInfo_InTol
            select new XElement(XName.Get("info"), zoneInfo)));

            distanceTestPointElement.Add(new XElement(XName.Get("ZoneInfo_InZone"),
            from zoneInfo in ZoneInfo_InZone
            select new XElement(XName.Get("info"), zoneInfo)));

            distanceTestPointElement.Add(new XElement(XName.Get("ZoneInfoStartingNotripping"), ZoneInfoStartingNotripping));

            return distanceTestPointElement;
        }

        /// <summary>
        /// Children are applied in document order, and several setters have side effects: Of
        /// recomputes OfValue, and OfValue rewrites Z or Percent. The order GetXml writes in
        /// therefore bears on the loaded state. Problems go to ErrorWarnings instead of being
        /// thrown.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            string caller = "DistanceTestPointElement";

            try
            {
                // A null xElement throws here and is reported by the catch with an empty name and
                // path.
                if (xElement.Name == caller)
                {
                    // A text or comment child makes the XElement cast throw, which ends the loop
                    // and is reported as an invalid element.
                    for (XElement element = (XElement)xElement.FirstNode;
                         element != null;
                         element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "BaseTestPointElement":
                                base.LoadXml(element);
                                break;
                            case "ITest":
                                ITest.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Percent":
                                Percent.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Of":
                                Of = element.Value;
                                break;
                            case "OfValue":
                                // Applied through the setter, so the saved value replaces any
                                // value computed from Of and again re-derives Z or Percent.
                                OfValue = Utilities.ParseDouble(element, caller, ErrorWarnings);
                                break;
                            case "R":
                                R.LoadXml(element.FirstNode as XElement);
                                break;
                            case "VTest":
                                VTest.LoadXml(element.FirstNode as XElement);
                                break;
                            case "X":
                                X.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Phi":
                                Phi.LoadXml(element.FirstNode as XElement);
                                break;
                            case "ZRelative":
                                ZRelative = Utilities.ParseBool(element, caller, ErrorWarnings);
                                break;
                            case "SelectedShotTestType":
                                SelectedShotTestType = element.Value;
                                break;
                            case "UserComment":
                                UserComment.LoadXml(element.FirstNode as XElement);
                                break;
                            case "ZoneInfo_InTol":
                                // The count comes from the file, not from the enabled zones. A
                                // non-boolean value throws to the catch, leaving the list partly
                                // filled.
                                ZoneInfo_InTol.Clear();
                                foreach (XElement elem in element.Elements("info"))
                                {
                                    bool zoneInfo = bool.Parse(elem.Value);
                                    ZoneInfo_InTol.Add(zoneInfo);

                                }
                                break;
                            case "ZoneInfo_InZone":
                                ZoneInfo_InZone.Clear();
                                foreach (XElement elem in element.Elements("info"))
                                {
                                    bool zoneInfo = bool.Parse(elem.Value);
                                    ZoneInfo_InZone.Add(zoneInfo);
                                }
                                break;
                            case "ZoneInfoStartingNotripping":
                                ZoneInfoStartingNotripping = Utilities.ParseBool(element, caller, ErrorWarnings);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", caller, element.Name.LocalName,
                                                                   Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", caller, xElement == null ? "" : xElement.Name.LocalName,
                                                       xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", caller, xElement == null ? "" : xElement.Name.LocalName,
                                                   xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        #endregion IXMLProvider

        #region IErrorWarningProvider

        public override void ClearErrors()
        {
            base.ClearErrors();

            ITest.ClearErrors();
            Percent.ClearErrors();
            R.ClearErrors();
            VTest.ClearErrors();
            X.ClearErrors();
            Phi.ClearErrors();

            UserComment.ClearErrors();
        }

        /// <summary>
        /// The base errors are copied into a new list before the content and comment errors are
        /// appended, so the list returned by the base is not extended.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            var temp = new List<ErrorWarning>(base.GetErrors());

            temp.AddRange(ITest.GetErrors());
            temp.AddRange(Percent.GetErrors());
            temp.AddRange(R.GetErrors());
            temp.AddRange(VTest.GetErrors());
            temp.AddRange(X.GetErrors());
            temp.AddRange(Phi.GetErrors());

            temp.AddRange(UserComment.GetErrors());

            return temp;
        }

        #endregion IErrorWarningProvider

        #endregion Methods
    }
}
