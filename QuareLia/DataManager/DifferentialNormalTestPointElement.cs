/*
 * Keeps a differential test point in step with its two current values: Ibias is the X and Idiff
 * the Y of the inherited Position. An edit to either Content rebuilds Position. A Position change
 * writes both Contents back with their handlers detached, so the two paths never feed each other.
 * Two single-point star markers are created for drawing. Persistence writes base data, Ibias,
 * Idiff, the user comment and an integer tolerance code; reading accepts the element under either
 * of two names, and error collection gathers the same parts.
 */
using System;
using System.Drawing;
using System.Xml.Linq;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using ZedGraph;
using QuareLia.ComponentModel;
using QuareLia;

namespace QuareLia.DataManager
{
    public class DifferentialNormalTestPointElement : BaseTestPointElement
    {
        #region Constructors
        public DifferentialNormalTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {
            // Idiff and Ibias are built with identical settings; only their role in Position
            // differs.
            Idiff = new Content(GlobalSetting, FormatTypes.Current_Differential, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin,false,"na","na","",false);
            Ibias = new Content(GlobalSetting, FormatTypes.Current_Differential, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin,false,"na","na","",false);
            Idiff.ValueChanged += IdiffIbias_ValueChanged;
            Ibias.ValueChanged += IdiffIbias_ValueChanged;
            // Attached here, before the second constructor assigns Position, so that assignment
            // can reach Ibias and Idiff through the position handler.
            this.PositionValueChanged += DifferentialNormalTestPointElement_PositionValueChanged;


           // Both extra markers start with one empty point and the same style: a size-12 star with
           // a width-1 magenta border.
           this. LineItemB = new LineItem("");
            this.LineItemB.AddPoint(new PointPair());
           this. LineItemB.Symbol.Type = SymbolType.Star;
            this.LineItemB.Symbol.Size = 12f;
            this.LineItemB.Symbol.Border.Width = 1;
            this.LineItemB.Symbol.Border.Color = System.Drawing.Color.Magenta;
            this.LineItemC = new LineItem("");
            this.LineItemC.AddPoint(new PointPair());
            this.LineItemC.Symbol.Type = SymbolType.Star;
            this.LineItemC.Symbol.Size = 12f;
            this.LineItemC.Symbol.Border.Width = 1;
            this.LineItemC.Symbol.Border.Color = System.Drawing.Color.Magenta;
        }

        public DifferentialNormalTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, PointPair c, int faultType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting)
        {
            this.Position = c;
            this.FaultType = faultType;
            this.TestType = testType;
        }

        ~DifferentialNormalTestPointElement()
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

        [PropertyDescription("Ibias", "", "")]
        public Content Ibias
        {
            get;
            set;
        }

        /// <summary>
        /// Stored and read back as the "InTol" child; LoadXml parses it with int.Parse.
        /// </summary>
        public int InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG
        {
            get;
            set;
        }

        /// <summary>
        /// Extra graphic points (star symbols) of the test point
        /// </summary>
        public LineItem LineItemB { get; set; }

        public LineItem LineItemC { get; set; }

        #endregion

        #region Event handler
        private void DifferentialNormalTestPointElement_PositionValueChanged(object sender, EventArgs e)
        {
            // Both handlers are detached first. Otherwise setting Ibias alone would rebuild
            // Position from the new Ibias and the stale Idiff before Idiff is written. Example:
            // Position (2.0, 0.5) ends as Ibias 2.0 and Idiff 0.5 with nothing written back.
            Idiff.ValueChanged -= IdiffIbias_ValueChanged;
            Ibias.ValueChanged -= IdiffIbias_ValueChanged;
            Ibias.Value = Position.X;
            Idiff.Value = Position.Y;
            Idiff.ValueChanged += IdiffIbias_ValueChanged;
            Ibias.ValueChanged += IdiffIbias_ValueChanged;
        }

        private void IdiffIbias_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            // The argument order maps Ibias to X and Idiff to Y, and either Content's change
            // rebuilds the whole point from both current values. The label is refreshed only for
            // edits flagged as coming from the UI.
            Position = new PointPair(Ibias.Value, Idiff.Value);
            if (e.ChangedByUi == true)
            {
                RefreshLabel();
            }
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            return string.Format("Idiff: {0} / Ibias: {1}", Idiff, Ibias);
        }

        public override void RefreshLineItem()
        {
            // Raises Idiff's change notification without changing a value, which reaches
            // IdiffIbias_ValueChanged so that Position is rebuilt from the stored Ibias and Idiff.
            Idiff.OnValueChanged(null);
        }

        public override void Dispose()
        {
            // Any exception is swallowed; if base.Dispose throws, the three handlers below stay
            // attached.
            try
            {
                base.Dispose();
                Idiff.ValueChanged -= IdiffIbias_ValueChanged;
                Ibias.ValueChanged -= IdiffIbias_ValueChanged;
                this.PositionValueChanged -= DifferentialNormalTestPointElement_PositionValueChanged;
            }
            catch
            { }
        }

        #region IXmlProvider

        public override XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("DifferentialNormalTestPointElement"));
            // Child order is base data, Ibias, Idiff, UserComment, InTol. Each Content is nested
            // as the single child of its named wrapper, which LoadXml relies on by reading
            // FirstNode.
            element.Add(base.GetXml());
            element.Add(new XElement(XName.Get("Ibias"), this.Ibias.GetXml()));
            element.Add(new XElement(XName.Get("Idiff"), this.Idiff.GetXml()));
            element.Add(new XElement(XName.Get("UserComment"), this.UserComment.GetXml()));
            element.Add(new XElement(XName.Get("InTol"), this.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG));
            return element;
        }

        public override void LoadXml(XElement xElement)
        {
            String myType = "DifferentialNormalTestPointElement";
            try
            {
                // Either element name is accepted and read the same way.
                if (xElement.Name == myType || xElement.Name == "DifferentialTestPointElement")
                {
                    // Walks the child elements in order; a sibling that is not an element, such as
                    // a comment or text, ends the walk.
                    for (XElement el = xElement.FirstNode as XElement; el != null; el = el.NextNode as XElement)
                    {
                        switch (el.Name.LocalName)
                        {
                            case "BaseTestPointElement": { base.LoadXml(el); break; }
                            case "Ibias": { Ibias.LoadXml(el.FirstNode as XElement); break; }
                            case "Idiff": { Idiff.LoadXml(el.FirstNode as XElement); break; }
                            case "UserComment": { UserComment.LoadXml(el.FirstNode as XElement); break; }
                            // A non-integer InTol throws and lands in the catch below: the element
                            // is reported as invalid and the remaining children are not read.
                            case "InTol": { this.InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG = int.Parse(el.Value); break; }
                            default:
                                // Unknown children are reported as warnings, and reading continues
                                // with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", myType, el.Name.LocalName, Utilities.GetPath(el), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                    return;
                }
                // Reached only when the name matches neither accepted name. A null xElement throws
                // on the Name access, and the catch reports it with an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", myType
                             , xElement == null ? "" : xElement.Name.LocalName
                             , xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", myType
                             , xElement == null ? "" : xElement.Name.LocalName
                             , xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));

            }
        }
        #endregion

        #region IErrorWarningProvider
        public override void ClearErrors()
        {
            base.ClearErrors();
            Ibias.ClearErrors();
            Idiff.ClearErrors();
            UserComment.ClearErrors();
        }

        public override List<ErrorWarning> GetErrors()
        {
            // Starts from a copy of the base list, so appending the parts' errors leaves the
            // base's own list unchanged.
            List<ErrorWarning> ex = new List<ErrorWarning>(base.GetErrors());
            ex.AddRange(Ibias.GetErrors());
            ex.AddRange(Idiff.GetErrors());
            ex.AddRange(UserComment.GetErrors());
            return ex;
        }
        #endregion
        #endregion
    }
}
