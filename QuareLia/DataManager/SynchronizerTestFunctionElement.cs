/*
 * Models a synchronizer function test as a test point element with two additions: a generator
 * model, and an optional second element drawn as a dashed "Cursor Result" curve. GetXml wraps the
 * base point's XML and a GeneratorModel element in a SynchronizerTestFunctionElement element.
 * LoadXml walks those same children and loads them into existing objects, so the constructor must
 * already have created GeneratorModel. Visibility set on this element is passed on to its cursor
 * result, and Dispose releases both the generator model and the cursor result.
 */
using System.Drawing.Drawing2D;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.DataManager
{
    public class SynchronizerTestFunctionElement : SynchronizerTestPointElement, IDisposable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
    {
        #region Methods (XML Provider)

        public override XElement GetXml(bool forReport = false)//CB
        {
            XElement element = new XElement(XName.Get("SynchronizerTestFunctionElement"));
            element.Add(base.GetXml());


            element.Add(new XElement(XName.Get("GeneratorModel"), this.GeneratorModel.GetXml()));

            return element;
        }

        public override void LoadXml(XElement xElement)
        {
            string SourceName = "SynchronizerTestFunctionElement";

            try
            {
                if (xElement.Name == SourceName)
                {
                    // The direct cast throws if the first child is not an element, and a null
                    // xElement throws at the name check; both land in the catch and are reported
                    // as one "Invalid element" warning instead of propagating.
                    XElement child = (XElement)xElement.FirstNode;

                    while (child != null)
                    {
                        switch (child.Name.LocalName)
                        {
                            // A stored CursorResult element is skipped without a warning, so the
                            // cursor result is not rebuilt from XML.
                            case "CursorResult":
                                break;

                            case "SynchronizerTestPointElement":
                                base.LoadXml(child);
                                break;

                            case "GeneratorModel":
                                this.GeneratorModel.LoadXml(child.FirstNode as XElement);
                                break;

                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", SourceName, child.Name.LocalName,
                                   Utilities.GetPath(child, "/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        // The walk stops at the first sibling that is not an element, because the
                        // as-cast then yields null.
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
        }

        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(base.GetErrors());

            errorWarnings.AddRange(this.GeneratorModel.GetErrors());

            return errorWarnings;
        }

        #endregion

        public SynchronizerTestFunctionElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {
            // Function is only the default; the overload below chains here and then overwrites it
            // with its own testType argument.
            this.TestType = TestTypes.Function;
            this.GeneratorModel = new SynchronizerGeneratorModel(xRioData, hardwareData, globalSetting);
            this.System1.SetReadOnly(true);
        }

        public SynchronizerTestFunctionElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting,
            Arithmetic.Complex c, int faultType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting)
        {
            // Position is written after the base constructor has attached its PositionValueChanged
            // handler, so that handler can pick up the new position.
            this.Position = c;
            this.FaultType = faultType;
            this.TestType = testType;
        }

        ~SynchronizerTestFunctionElement()
        {
        }

        #region Properties

        public SynchronizerGeneratorModel GeneratorModel { get; set; }

        public SynchronizerTestFunctionElement CursorResult { get; set; }

        /// <summary>
        /// Setting passes the value on to CursorResult when one exists, but the getter reports only
        /// this element's own LineItem.
        /// </summary>
        public override bool IsVisible
        {
            set
            {
                this.LineItem.IsVisible = value;

                if (this.CursorResult != null)
                {
                    this.CursorResult.IsVisible = value;
                }
            }

            get
            {
                return this.LineItem.IsVisible;
            }
        }

        #endregion

        public override string ToString()
        {
            // Returns null once the base Dispose has cleared System2.
            return this.System2?.ToString();
        }

        public override void RefreshLineItem()
        {

        }

        public void CreateCursorResult()
        {
            // Any earlier CursorResult is replaced. The new one is built from this element's data
            // sources, position, fault type and test type, and is then given the same StateContent
            // and TestInfo.
            this.CursorResult = new SynchronizerTestFunctionElement(this.XRioData, this.HardwareData, this.GlobalSetting, this.Position, this.FaultType, this.TestType);

            this.CursorResult.StateContent = this.StateContent;
            this.CursorResult.TestInfo = this.TestInfo;

            // Only the LineItem styling sets the copy apart: it is labelled "Cursor Result", uses
            // symbol type None, and draws a dashed line of width 1.
            this.CursorResult.LineItem.Label.Text = "Cursor Result";
            this.CursorResult.LineItem.Symbol.Type = SymbolType.None;
            this.CursorResult.LineItem.Line.Style = DashStyle.Dash;
            this.CursorResult.LineItem.Line.Width = 1;
            this.CursorResult.LineItem.Symbol.DrawSymbolForLastPoint = true;
        }

        public override void Dispose()
        {
            try
            {
                // The base disposal runs first. Any exception from it or from the later steps is
                // swallowed, and the remaining disposals are then skipped.
                base.Dispose();

                this.GeneratorModel?.Dispose();
                this.GeneratorModel = null;

                this.CursorResult?.Dispose();
                this.CursorResult = null;
            }
            catch { }
        }
    }
}
