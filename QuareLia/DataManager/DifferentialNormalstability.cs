/*
 * Represents one stability test point on a differential plot, placed on the X axis at the ITest
 * value with Y held at zero. ITest and the base Position are kept in step in both directions.
 * Editing ITest moves Position and redraws the point, and a Position change writes ITest back with
 * its handler detached so the two cannot loop. CorrectLineItem rebuilds the ZedGraph line item
 * from ITest and styles it by the test State. The Ia1 to Ib3, IdiffMeasur and IbiasMesure fields
 * are only stored: SetFrom copies them, they go to and come from XML, and their errors are
 * collected.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml.Linq;
using ZedGraph;

using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class DifferentialNormalStability : BaseStability, IXmlProvider, IErrorWarningProvider
    {
        public DifferentialNormalStability(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {

            // ITest alone gets a tag, XRIO linking and the link context-menu items. The other
            // fields use plain settings.
            ITest = new Content(GlobalSetting, FormatTypes.Current_Differential, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax,Constants.DoubleMin) 
            {
                Tag = "ITest",
                CanLinkToXRIO = true,
                MenuItemNames = Constants.LinkToXrioContexMenuItems,
            };
            // Ia1 to Ib3 use the plain current format, while ITest, IdiffMeasur and IbiasMesure
            // use the differential current format.
            Ia1 = new Content(GlobalSetting, FormatTypes.Current, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax,Constants.DoubleMin);
            Ia2 = new Content(GlobalSetting, FormatTypes.Current, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax,Constants.DoubleMin);
            Ia3 = new Content(GlobalSetting, FormatTypes.Current, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax,Constants.DoubleMin);
            Ib1 = new Content(GlobalSetting, FormatTypes.Current, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax,Constants.DoubleMin);
            Ib2 = new Content(GlobalSetting, FormatTypes.Current, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax,Constants.DoubleMin);
            Ib3 = new Content(GlobalSetting, FormatTypes.Current, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax,Constants.DoubleMin);
            IdiffMeasur = new Content(GlobalSetting, FormatTypes.Current_Differential, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax,Constants.DoubleMin);
            IbiasMesure = new Content(GlobalSetting, FormatTypes.Current_Differential, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax,Constants.DoubleMin);

            // Seeds one point so that Points[0] exists before any Position change, because the
            // Position handler writes Points[0].Y directly.
            LineItem.AddPoint(new PointPair());

            ITest.ValueChanged += ITest_ValueChanged;

            PositionValueChanged += DifferentialNormalStability_PositionValueChanged;
        }

        /// <summary>
        /// CorrectLineItem draws from ITest.Value with a zero Y and not from c itself.
        /// </summary>
        public DifferentialNormalStability(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting,
                                    PointPair c, int faulType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting)
        {
            Position = c;
            FaultType = faulType;
            TestType = testType;

            CorrectLineItem();
        }
        ~DifferentialNormalStability()
        {

        }

        #region Properties

        [PropertyDescription("ITest")]
        public Content ITest { get; set; }

        [PropertyDescription("Ia1")]
        public Content Ia1 { get; set; }

        [PropertyDescription("Ia2")]
        public Content Ia2 { get; set; }

        [PropertyDescription("Ia3")]
        public Content Ia3 { get; set; }

        [PropertyDescription("Ib1")]
        public Content Ib1 { get; set; }

        [PropertyDescription("Ib2")]
        public Content Ib2 { get; set; }

        [PropertyDescription("Ib3")]
        public Content Ib3 { get; set; }

        [PropertyDescription("Idiff")]
        public Content IdiffMeasur { get; set; }

        [PropertyDescription("Ibias")]
        public Content IbiasMesure { get; set; }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Places the test point at (ITest, 0) and redraws it. For an ITest of 1.5 the point
        /// becomes (1.5, 0).
        /// </summary>
        private void ITest_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            Position.X = ITest.Value;
            Position.Y = 0;

            CorrectLineItem();
        }

        /// <summary>
        /// ITest is written with its handler detached, because ITest_ValueChanged would set
        /// Position again and call CorrectLineItem. Y is forced to zero on both Position and the
        /// first plotted point, so any move along Y is dropped. This relies on the point seeded in
        /// the constructor.
        /// </summary>
        private void DifferentialNormalStability_PositionValueChanged(object sender, EventArgs e)
        {
            ITest.ValueChanged -= ITest_ValueChanged;
            ITest.Value = Position.X;
            Position.Y = 0;
            LineItem.Points[0].Y = 0;
            ITest.ValueChanged += ITest_ValueChanged;
        }

        #endregion

        /// <summary>
        /// other must be a DifferentialNormalStability: otherwise the as cast gives null and the
        /// first access to otherTyped throws. Position is copied including its Y. ITest is set with
        /// its handler detached, so the copy neither rewrites Position nor rebuilds the plotted
        /// point.
        /// </summary>
        public override void SetFrom(BaseStability other)
        {
            base.SetFrom(other);
            DifferentialNormalStability otherTyped = other as DifferentialNormalStability;

            Position.X = otherTyped.Position.X;
            Position.Y = otherTyped.Position.Y;

            ITest.ValueChanged -= ITest_ValueChanged;
            ITest.Value = otherTyped.ITest.Value;
            ITest.ValueChanged += ITest_ValueChanged;

            Ia1.Value = otherTyped.Ia1.Value;
            Ia2.Value = otherTyped.Ia2.Value;
            Ia3.Value = otherTyped.Ia3.Value;
            Ib1.Value = otherTyped.Ib1.Value;
            Ib2.Value = otherTyped.Ib2.Value;
            Ib3.Value = otherTyped.Ib3.Value;
            IdiffMeasur.Value = otherTyped.IdiffMeasur.Value;
            IbiasMesure.Value = otherTyped.IbiasMesure.Value;
        }

        /// <summary>
        /// Rebuilds the plot as a single point at (ITest, 0), labelled with the ITest text, then
        /// styles it by State. Not_Tested gives a grey circle, Out_Of_Range a magenta circle,
        /// Passed a green plus, and every listed failure state a red cross of size 8. Clear removes
        /// only the points, so a State not listed in the switch keeps the symbol style left from
        /// the previous call.
        /// </summary>
        public void CorrectLineItem()
        {
            LineItem.Clear();

            LineItem.Label.Text = "ITest: " + ITest.ToString();
            LineItem.Line.IsAntiAlias = true;
            LineItem.AddPoint(ITest.Value, 0);
            LineItem.Symbol.DoChangeSizeScale = false;
            LineItem.Symbol.IsAntiAlias = true;

            switch (State)
            {
                case TestState.Not_Tested:
                case TestState.Out_Of_Range:
                    LineItem.Symbol.Type = SymbolType.Circle;
                    // Both circle states share the same size and border width, and only the colour
                    // depends on State.
                    LineItem.Color       = ((State == TestState.Not_Tested) ? Color.Gray : Color.Magenta);
                    LineItem.Symbol.Border.Width = 2.0f;
                    LineItem.Symbol.Size = 10.0f;
                    break;

                case TestState.Passed:
                    LineItem.Symbol.Type = SymbolType.Plus;
                    LineItem.Color       = Color.Green;
                    LineItem.Symbol.Border.Width = 3.0f;
                    LineItem.Symbol.Size = 10.0f; 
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
                    LineItem.Symbol.Type = SymbolType.XCross;
                    LineItem.Color       = Color.Red;
                    LineItem.Symbol.Border.Width = 3.0f;
                    LineItem.Symbol.Size = 8.0f; 
                    break;
            }
        }

        /// <summary>
        /// Disposal runs in order inside one try block. An exception stops the remaining fields
        /// from being disposed and is then swallowed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                ITest.Dispose();
                Ia1.Dispose();
                Ia2.Dispose();
                Ia3.Dispose();
                Ib1.Dispose();
                Ib2.Dispose();
                Ib3.Dispose();
                IdiffMeasur.Dispose();
                IbiasMesure.Dispose();
            }
            catch
            {
            }
        }

        #region IXmlProvider: GetXml,LoadXml

        /// <summary>
        /// The base XML is wrapped in an element named base. Each field gets a wrapper named after
        /// its property, and LoadXml matches that name by its local name.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement x = new XElement(XName.Get("DifferentialNormalStability"));

            x.Add(new XElement(XName.Get("base"), base.GetXml()));
            x.Add(new XElement(XName.Get("ITest"), ITest.GetXml()));
            x.Add(new XElement(XName.Get("Ia1"), Ia1.GetXml()));
            x.Add(new XElement(XName.Get("Ia2"), Ia2.GetXml()));
            x.Add(new XElement(XName.Get("Ia3"), Ia3.GetXml()));
            x.Add(new XElement(XName.Get("Ib1"), Ib1.GetXml()));
            x.Add(new XElement(XName.Get("Ib2"), Ib2.GetXml()));
            x.Add(new XElement(XName.Get("Ib3"), Ib3.GetXml()));
            x.Add(new XElement(XName.Get("IdiffMeasur"), IdiffMeasur.GetXml()));
            x.Add(new XElement(XName.Get("IbiasMesure"), IbiasMesure.GetXml()));
           
            return x;
        }

        /// <summary>
        /// Accepts only a DifferentialNormalStability root. After each field loads, its
        /// ErrorWarnings are appended to this object's list. Any exception, such as a null x or a
        /// child node that is not an element, ends the load with one Invalid element warning and
        /// leaves earlier fields loaded.
        /// </summary>
        public override void LoadXml(XElement x)
        {
            string eName = "DifferentialNormalStability";
            try
            {
                if (x.Name == eName)
                {
                    XElement currentXml = (XElement)x.FirstNode;
                    while (currentXml != null)
                    {
                        switch (currentXml.Name.LocalName)
                        {
                            case "base":
                                // The base content is the first node inside the base wrapper.
                                base.LoadXml(currentXml.FirstNode as XElement);
                                break;
                            case "ITest":
                                ITest.LoadXml(currentXml.FirstNode as XElement);
                                ErrorWarnings.AddRange(ITest.ErrorWarnings);
                                break;
                            case "Ia1":
                                Ia1.LoadXml(currentXml.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ia1.ErrorWarnings);
                                break;
                            case "Ia2":
                                Ia2.LoadXml(currentXml.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ia2.ErrorWarnings);
                                break;
                            case "Ia3":
                                Ia3.LoadXml(currentXml.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ia3.ErrorWarnings);
                                break;
                            case "Ib1":
                                Ib1.LoadXml(currentXml.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ib1.ErrorWarnings);
                                break;
                            case "Ib2":
                                Ib2.LoadXml(currentXml.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ib2.ErrorWarnings);
                                break;
                            case "Ib3":
                                Ib3.LoadXml(currentXml.FirstNode as XElement);
                                ErrorWarnings.AddRange(Ib3.ErrorWarnings);
                                break;
                            case "IdiffMeasur":
                                IdiffMeasur.LoadXml(currentXml.FirstNode as XElement);
                                ErrorWarnings.AddRange(IdiffMeasur.ErrorWarnings);
                                break;
                            case "IbiasMesure":
                                IbiasMesure.LoadXml(currentXml.FirstNode as XElement);
                                ErrorWarnings.AddRange(IbiasMesure.ErrorWarnings);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", eName, currentXml.Name.LocalName, currentXml.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }

                        currentXml = (XElement)currentXml.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", eName, x == null ? "" : x.Name.LocalName, x == null ? "" : x.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", eName, x == null ? "" : x.Name.LocalName, x == null ? "" : x.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        #endregion

        #region IErrorWarningProvider: ClearErrors, GetErrors

        /// <summary>
        /// Clears the base errors first, then those of all nine fields.
        /// </summary>
        public override void ClearErrors()
        {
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

        /// <summary>
        /// Returns a new list with the base errors first, then each field's errors in declaration
        /// order.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(base.GetErrors());
            errorWarnings.AddRange(ITest.GetErrors());
            errorWarnings.AddRange(Ia1.GetErrors());
            errorWarnings.AddRange(Ia2.GetErrors());
            errorWarnings.AddRange(Ia3.GetErrors());
            errorWarnings.AddRange(Ib1.GetErrors());
            errorWarnings.AddRange(Ib2.GetErrors());
            errorWarnings.AddRange(Ib3.GetErrors());
            errorWarnings.AddRange(IdiffMeasur.GetErrors());
            errorWarnings.AddRange(IbiasMesure.GetErrors());
            return errorWarnings;
        }

        #endregion
    }
}
