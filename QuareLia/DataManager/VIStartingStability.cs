/*
 * Holds one starting-stability test point: a test current ITest, phase currents Ia1 to Ia3 and Ib1
 * to Ib3, and measured differential and bias values, each kept in its own Content object. ITest
 * and the inherited Position are kept in step through two event handlers, and CorrectLineItem
 * redraws the single ZedGraph point at (ITest, 0) with a symbol and colour chosen from the test
 * State. SetFrom, GetXml, LoadXml, ClearErrors, GetErrors and Dispose extend the BaseStability
 * versions by handling the base part first and then each Content in declaration order.
 */
using QuareLia;
using QuareLia.Arithmetic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Class to store the Starting Stability Values.
    /// </summary>
    public class VIStartingStability : BaseStability, IDisposable
    {
        /// <summary>
        /// Create new instance with all properties and subinstances.
        /// </summary>
        public VIStartingStability(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {
            // ITest is the only Content linked to XRIO, with the link context menu and the ITest
            // tag; the other eight are plain current values with the same range and text settings.
            ITest = new Content(this.GlobalSetting, FormatTypes.Current_Differential, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            {
                CanLinkToXRIO = true,
                MenuItemNames = Constants.LinkToXrioContexMenuItems,
                Tag = "ITest"
            };
            Ia1 = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Ia2 = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Ia3 = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

            Ib1 = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Ib2 = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Ib3 = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

            IdiffMeasur = new Content(GlobalSetting, FormatTypes.Current_Differential, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            IbiasMesure = new Content(GlobalSetting, FormatTypes.Current_Differential, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
          
            // Seeds one point so that LineItem.Points[0] exists before any PositionValueChanged
            // event writes to it.
            LineItem.AddPoint(new PointPair());
            // These two subscriptions tie ITest and Position together: a change to ITest moves and
            // redraws the point, and a change to Position writes back into ITest.
            this.ITest.ValueChanged += ITest_ValueChanged;
            this.PositionValueChanged += VIStartingStability_PositionValueChanged;
        }
        /// <summary>
        /// Create new instance with updating its position value from the given parameter.
        /// </summary>
        public VIStartingStability(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, PointPair c, int faulType, TestTypes testType)
            : this(xRioData,hardwareData, globalSetting)
        {
            this.Position = c;
            this.FaultType = faulType;
            this.TestType = testType;
            // Runs after the position and types are set and rebuilds the point from ITest.Value
            // and State.
            this.CorrectLineItem();
        }

        ~VIStartingStability()
        {
        }
        /// <summary>
        /// Sub instance for test current.
        /// </summary>
        public Content ITest { get; set; }

        public Content Ia1 { get; set; }
        public Content Ia2 { get; set; }
        public Content Ia3 { get; set; }

        public Content Ib1 { get; set; }
        public Content Ib2 { get; set; }
        public Content Ib3 { get; set; }

        public Content IdiffMeasur { get; set; }
        public Content IbiasMesure { get; set; }

        private void ITest_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            // The point is kept on the X axis: Y is always forced to 0, so for ITest 1.5 the
            // position becomes (1.5, 0) before the graph is redrawn.
            Position.X = ITest.Value;
            Position.Y = 0d;
            this.CorrectLineItem();
        }

        private void VIStartingStability_PositionValueChanged(object sender, EventArgs e)
        {
            // The handler is detached while ITest is written so this change does not re-enter
            // ITest_ValueChanged and update Position again; it is reattached once the value is
            // set.
            this.ITest.ValueChanged -= new EventHandler<ContentChangedEventArgs>(this.ITest_ValueChanged);
            this.ITest.Value = this.Position.X;
            this.Position.Y = 0d;
            // Only the Y of the existing point is reset here; the label and symbol are not rebuilt
            // as they are in ITest_ValueChanged.
            this.LineItem.Points[0].Y = 0d;
            this.ITest.ValueChanged += new EventHandler<ContentChangedEventArgs>(this.ITest_ValueChanged);
        }
        /// <summary>
        /// Deep copy fill this instance memory loc from the other class.
        /// </summary>
        /// <param name="other"></param>
        public override void SetFrom(BaseStability other)
        {
            base.SetFrom(other);
            // Precondition: other must be a VIStartingStability; any other BaseStability gives
            // null here and the next line throws NullReferenceException.
            var vi = other as VIStartingStability;
            this.Position.X = vi.Position.X;
            this.Position.Y = vi.Position.Y;
            // Position has already been copied directly, so ITest is written with its handler
            // detached to keep the handler from rewriting Position and redrawing the point.
            this.ITest.ValueChanged -= new EventHandler<ContentChangedEventArgs>(this.ITest_ValueChanged);
            this.ITest.Value = vi.ITest.Value;
            this.ITest.ValueChanged += new EventHandler<ContentChangedEventArgs>(this.ITest_ValueChanged);
            // The remaining currents have no handlers in this class, so their values are assigned
            // directly.
            Ia1.Value = vi.Ia1.Value;
            Ia2.Value = vi.Ia2.Value;
            Ia3.Value = vi.Ia3.Value;

            Ib1.Value = vi.Ib1.Value;
            Ib2.Value = vi.Ib2.Value;
            Ib3.Value = vi.Ib3.Value;

            IdiffMeasur.Value = vi.IdiffMeasur.Value;
            IbiasMesure.Value = vi.IbiasMesure.Value;
        }
        /// <summary>
        /// To correct the graphic representattion when ever we need.
        /// </summary>
        public void CorrectLineItem()
        {
            // Clearing first keeps the series at exactly one point; the label shows the ITest
            // text.
            this.LineItem.Clear();
            LineItem.Label.Text = "ITest: " + this.ITest.ToString();
            this.LineItem.Line.IsAntiAlias = true;
            // The point always lies on Y = 0 at the current ITest value; for example ITest 2.5
            // with State Passed gives one green diamond at (2.5, 0).
            this.LineItem.AddPoint(this.ITest.Value, 0d);
            this.LineItem.Symbol.DoChangeSizeScale = false;
            this.LineItem.Symbol.IsAntiAlias = true;
            // Not_Tested and Out_Of_Range share an X cross, gray or magenta; Passed is a green
            // diamond; the listed failure states are a smaller red triangle. A state not listed
            // leaves the symbol and colour as they were.
            switch (this.State)
            {
                case TestState.Not_Tested:
                case TestState.Out_Of_Range:
                    this.LineItem.Symbol.Type = SymbolType.XCross;
                    this.LineItem.Color = ((this.State == TestState.Not_Tested) ? Color.Gray : Color.Magenta);
                    this.LineItem.Symbol.Border.Width = 2f;
                    this.LineItem.Symbol.Size = 10f;
                    break;
                case TestState.Passed:
                    this.LineItem.Symbol.Type = SymbolType.Diamond;
                    this.LineItem.Color = Color.Green;
                    this.LineItem.Symbol.Border.Width = 3f;
                    this.LineItem.Symbol.Size = 10f;
                    break;
                case TestState.Failed:
                case TestState.StartSPref:
                case TestState.TripSPref:
                case TestState.TripSStart:
                case TestState.BothSPref:
                case TestState.NoZone:
                case TestState.NoTripInPickup:
                case TestState.MultipleTrip:
                case TestState.NoDropOut:
                case TestState.MultipleDropOut:
                case TestState.NoStart:
                    this.LineItem.Symbol.Type = SymbolType.Triangle;
                    this.LineItem.Color = Color.Red;
                    this.LineItem.Symbol.Border.Width = 3f;
                    this.LineItem.Symbol.Size = 8f;
                    break;
            }
        }
        #region IDISPOSABLE
        public override void Dispose()
        {
            try
            {
                // Base resources are released first; because the whole block sits in one try, an
                // exception from any Dispose skips the remaining ones and is swallowed.
                base.Dispose();
                this.ITest.Dispose();

                Ia1.Dispose();
                Ia2.Dispose();
                Ia3.Dispose();

                Ib1.Dispose();
                Ib2.Dispose();
                Ib3.Dispose();

                IdiffMeasur.Dispose();
                IbiasMesure.Dispose();
            }
            catch { }
        }
        #endregion
        #region Odult IXmlProvider
        public override XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get("VIStartingStability"));
            // Each part is wrapped in an element named after it, with the base data under base;
            // LoadXml expects exactly this nesting.
            result.Add(new XElement(XName.Get("base"), base.GetXml(false)));
            result.Add(new XElement(XName.Get("ITest"), this.ITest.GetXml(false)));

            result.Add(new XElement(XName.Get("Ia1"), Ia1.GetXml(false)));
            result.Add(new XElement(XName.Get("Ia2"), Ia2.GetXml(false)));
            result.Add(new XElement(XName.Get("Ia3"), Ia3.GetXml(false)));

            result.Add(new XElement(XName.Get("Ib1"), Ib1.GetXml(false)));
            result.Add(new XElement(XName.Get("Ib2"), Ib2.GetXml(false)));
            result.Add(new XElement(XName.Get("Ib3"), Ib3.GetXml(false)));

            result.Add(new XElement(XName.Get("IdiffMeasur"), IdiffMeasur.GetXml(false)));
            result.Add(new XElement(XName.Get("IbiasMesure"), IbiasMesure.GetXml(false)));

            return result;
        }
        /// <summary>
        /// Fill this instance with the xml given
        /// </summary>
        /// <param name="xElement"></param>
        public override void LoadXml(XElement xElement)
        {
            const string callerName = "VIStartingStability";
            try
            {
                // Comparing the XName with a string matches only an element with this local name
                // and no namespace. A null xElement throws here, and the catch records it as
                // Invalid element with an empty name and path.
                if (xElement.Name == callerName)
                {
                    for (var xElement2 = xElement.FirstNode as XElement; xElement2 != null; xElement2 = xElement2.NextNode as XElement)
                    {
                        switch (xElement2.Name.LocalName)
                        {
                            case "base":
                                // Each wrapper's first child node is passed on; if that node is
                                // not an element, null is passed and the callee handles it.
                                base.LoadXml(xElement2.FirstNode as XElement);
                                break;
                            case "ITest":
                                ITest.LoadXml(xElement2.FirstNode as XElement);
                                // Warnings the Content collected while loading are copied into
                                // this instance's list right after that load.
                                ErrorWarnings.AddRange(ITest.ErrorWarnings);
                                break;

                            case "Ia1":
                                Ia1.LoadXml(xElement2.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ia1.ErrorWarnings);
                                break;
                            case "Ia2":
                                Ia2.LoadXml(xElement2.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ia2.ErrorWarnings);
                                break;
                            case "Ia3":
                                Ia3.LoadXml(xElement2.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ia3.ErrorWarnings);
                                break;

                            case "Ib1":
                                Ib1.LoadXml(xElement2.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ib1.ErrorWarnings);
                                break;
                            case "Ib2":
                                Ib2.LoadXml(xElement2.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ib2.ErrorWarnings);
                                break;
                            case "Ib3":
                                Ib3.LoadXml(xElement2.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ib3.ErrorWarnings);
                                break;

                            case "IdiffMeasur":
                                IdiffMeasur.LoadXml(xElement2.FirstNode as XElement);
                                ErrorWarnings.AddRange(IdiffMeasur.ErrorWarnings);
                                break;
                            case "IbiasMesure":
                                IbiasMesure.LoadXml(xElement2.FirstNode as XElement);
                                ErrorWarnings.AddRange(IbiasMesure.ErrorWarnings);
                                break;

                            default:
                                // An unknown child adds a warning and the walk continues with the
                                // next sibling element.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", callerName, xElement2.Name.LocalName, Utilities.GetPath(xElement2)));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", callerName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement)));
                }
            }
            catch
            {
                // An exception thrown by a child load ends the walk; children read before it keep
                // their values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", callerName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement)));
            }
        }

        public override void ClearErrors()
        {
            // Clears the base list first and then each Content's own list.
            base.ClearErrors();
            ITest.ClearErrors();

            Ia1.ClearErrors();
            Ia2.ClearErrors();
            Ia3.ClearErrors();

            Ib1.ClearErrors();
            Ib2.ClearErrors();
            Ib3.ClearErrors();

            IdiffMeasur.ClearErrors();
            IbiasMesure.ClearErrors();
        }

        public override List<ErrorWarning> GetErrors()
        {
            // Builds a fresh list with base errors first, then each Content's errors in
            // declaration order, so two warnings in Ia1 come before one in Ib2.
            List<ErrorWarning> list = new List<ErrorWarning>(base.GetErrors());
            list.AddRange(ITest.GetErrors());

            list.AddRange(Ia1.GetErrors());
            list.AddRange(Ia2.GetErrors());
            list.AddRange(Ia3.GetErrors());

            list.AddRange(Ib1.GetErrors());
            list.AddRange(Ib2.GetErrors());
            list.AddRange(Ib3.GetErrors());

            list.AddRange(IdiffMeasur.GetErrors());
            list.AddRange(IbiasMesure.GetErrors());
           
            return list;
        }
        #endregion
    }
}
