/*
 * Holds one instance of each test kind, and every instance is built from the same three shared
 * objects: XRioData, HardwareData and GlobalSetting. Saving wraps each child's own XML in an
 * element named after its property. Loading routes each wrapper's first child element back to the
 * matching instance. Errors are gathered from this object and from every child, and clearing is
 * passed down the same way. Copying clones each child while keeping the shared objects as the same
 * references.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class TestTemplates : System.IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region IErrorWarningProvider members
        public List<ErrorWarning> ErrorWarnings
        {
            get;
            set;
        }

        #endregion IErrorWarningProvider members

        /// <summary>
        /// These references are handed to every child at construction, so a change made through one
        /// child is seen by all of them.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }

        public GlobalSetting GlobalSetting { get; set; }

        public TestTemplateTypes TemplateType { get; set; }

        //OverCurrent & OverVoltage
        public OverCurrentOverUnderVoltage overCurrentOverUnderVoltage { get; set; }
        //Pilot test
        public ElvotecRelay elvotecRelay { get; set; }
        //Circuit Breaker Test
        public CBTest CBtest { get; set; }
        //Current Transformer Test
        public CTTest CTtest { get; set; }
        //Potencial Transformer Test
        public CVTTest CVTtest { get; set; }
        //Transformer Test
        public TransformerTest TransTest { get; set; }
        //Cable Test
        public ResistanceTest ResistanceTest { get; set; }
        //RTD Test
        public RTDTest RTDTest { get; set; }
        //Nezam Name Test
        public NezamNameh NezamNameh { get; set; }
        //Quick Test
        public QuickTest QuickTest { get; set; }
        //Unerforced under overvoltage
        public FunctionTest_UOV UOVoltageTest { get; set; }

        /// <summary>
        /// TemplateType starts as OvercurrentTest. Each child is created with the already-assigned
        /// properties, which is why the three shared objects are stored before any child is built.
        /// </summary>
        public TestTemplates(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();

            XRioData = xRioData;
            HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;
            TemplateType = TestTemplateTypes.OvercurrentTest;
            overCurrentOverUnderVoltage = new OverCurrentOverUnderVoltage(XRioData, HardwareData, GlobalSetting);
            elvotecRelay = new ElvotecRelay(XRioData, HardwareData, GlobalSetting);
            CBtest = new CBTest(XRioData, HardwareData, GlobalSetting);
            CTtest = new CTTest(XRioData, HardwareData, GlobalSetting);
            CVTtest = new CVTTest(XRioData, HardwareData, GlobalSetting);
            TransTest = new TransformerTest(XRioData, HardwareData, GlobalSetting);
            this.ResistanceTest = new ResistanceTest(XRioData, HardwareData, GlobalSetting);
            this.RTDTest = new RTDTest(XRioData, HardwareData, GlobalSetting);
            this.NezamNameh = new NezamNameh(XRioData, HardwareData, GlobalSetting);
            this.QuickTest = new QuickTest(XRioData, HardwareData, GlobalSetting);
            UOVoltageTest = new FunctionTest_UOV(XRioData, HardwareData, GlobalSetting);
        }

        /// <summary>
        /// The chained constructor first builds a fresh set of children, and each one is then
        /// replaced by a clone of other's. This requires every child of other to be non-null.
        /// XRioData, HardwareData and GlobalSetting are shared with other, not copied.
        /// </summary>
        public TestTemplates(TestTemplates other) : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(ErrorWarnings);
            TemplateType = other.TemplateType;
            overCurrentOverUnderVoltage = (OverCurrentOverUnderVoltage)other.overCurrentOverUnderVoltage.Clone();
            elvotecRelay = (ElvotecRelay)other.elvotecRelay.Clone();
            CBtest = (CBTest)other.CBtest.Clone();
            CTtest = (CTTest)other.CTtest.Clone();
            CVTtest = (CVTTest)other.CVTtest.Clone();
            TransTest = (TransformerTest)other.TransTest.Clone();
            this.ResistanceTest = (ResistanceTest)other.ResistanceTest.Clone();
            this.RTDTest = (RTDTest)other.RTDTest.Clone();
            this.NezamNameh = (NezamNameh)other.NezamNameh.Clone();
            this.QuickTest = (QuickTest)other.QuickTest.Clone();
            UOVoltageTest = (FunctionTest_UOV)other.UOVoltageTest.Clone();
        }


        #region IXmlProvider members
        /// <summary>
        /// The result looks like
        /// &lt;TestTemplates&gt;&lt;TemplateType&gt;name&lt;/TemplateType&gt;&lt;CBtest&gt;child
        /// root&lt;/CBtest&gt;...&lt;/TestTemplates&gt;, with TemplateType written as its enum
        /// name. LoadXml relies on each wrapper holding the child's element as its first node.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xParameter = new XElement(XName.Get("TestTemplates"));
            xParameter.Add(new XElement(XName.Get("TemplateType"), TemplateType));

            xParameter.Add(new XElement(XName.Get("overCurrentOverUnderVoltage"), overCurrentOverUnderVoltage.GetXml()));
            xParameter.Add(new XElement(XName.Get("elvotecRelay"), elvotecRelay.GetXml()));
            xParameter.Add(new XElement(XName.Get("CBtest"), CBtest.GetXml()));
            xParameter.Add(new XElement(XName.Get("CTtest"), CTtest.GetXml()));
            xParameter.Add(new XElement(XName.Get("CVTtest"), CVTtest.GetXml()));
            xParameter.Add(new XElement(XName.Get("TransTest"), TransTest.GetXml()));
            xParameter.Add(new XElement(XName.Get("ResistanceTest"), this.ResistanceTest.GetXml()));
            xParameter.Add(new XElement(XName.Get("RTDTest"), this.RTDTest.GetXml()));
            xParameter.Add(new XElement(XName.Get("NezamNameh"), this.NezamNameh.GetXml()));
            xParameter.Add(new XElement(XName.Get("QuickTest"), this.QuickTest.GetXml()));
            xParameter.Add(new XElement(XName.Get("UOVoltageTest"), UOVoltageTest.GetXml()));

            return xParameter;
        }
        /// <summary>
        /// Each wrapper's FirstNode is passed to the child as an XElement, or as null when it is
        /// not an element. If a child or a cast throws, the catch records one "Invalid element"
        /// warning for this element and the remaining siblings are not read.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string parentName = "TestTemplates";
            try
            {
                if (xElement.Name == parentName)
                {
                    for (XElement xNode = (XElement)xElement.FirstNode; xNode != null; xNode = (XElement)xNode.NextNode)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case "TemplateType":
                                // Enum.TryParse always assigns its out value and matches names
                                // case-sensitively in this overload. A text it cannot parse
                                // therefore sets TemplateType to the enum's zero value.
                                TestTemplateTypes testTemplateType = TestTemplateTypes.ResistanceTest;
                                Enum.TryParse(xNode.Value, out testTemplateType);
                                TemplateType = testTemplateType;
                                break;
                            case "elvotecRelay":
                                elvotecRelay.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "CBtest":
                                CBtest.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "CTtest":
                                CTtest.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "CVTtest":
                                CVTtest.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "TransTest":
                                TransTest.LoadXml(xNode.FirstNode as XElement);
                                break;
                            // Both names load into ResistanceTest, while GetXml writes only
                            // "ResistanceTest".
                            case "CableTest":
                            case "ResistanceTest":
                                this.ResistanceTest.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "RTDTest":
                                this.RTDTest.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "NezamNameh":
                                this.NezamNameh.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "QuickTest":
                                this.QuickTest.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "UOVoltageTest":
                                UOVoltageTest.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "overCurrentOverUnderVoltage":
                                overCurrentOverUnderVoltage.LoadXml(xNode.FirstNode as XElement);
                                break;
                            default:
                                // An unknown wrapper is only warned about, and loading goes on
                                // with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", parentName, xNode.Name.LocalName, Utilities.GetPath(xNode), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", parentName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", parentName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion IXmlProvider members

        #region ICloneable members
        /// <summary>
        /// Returns object to satisfy ICloneable, so callers cast the result back to TestTemplates.
        /// </summary>
        public object Clone()
        {
            return new TestTemplates(this);
        }
        #endregion ICloneable members

        #region IErrorWarningProvider
        /// <summary>
        /// The null-conditional calls let this run after Dispose has set some fields to null.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings?.Clear();
            overCurrentOverUnderVoltage?.ClearErrors();
            elvotecRelay?.ClearErrors();
            CBtest?.ClearErrors();
            CTtest?.ClearErrors();
            CVTtest?.ClearErrors();
            TransTest?.ClearErrors();
            this.ResistanceTest?.ClearErrors();
            this.RTDTest?.ClearErrors();
            this.NezamNameh?.ClearErrors();
            this.QuickTest?.ClearErrors();
            UOVoltageTest?.ClearErrors();
        }

        /// <summary>
        /// The result lists this object's own warnings first, then each child's in a fixed order.
        /// It is a new list, so a caller changing it does not touch any stored warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errs = new List<ErrorWarning>(ErrorWarnings);

            errs.AddRange(overCurrentOverUnderVoltage.GetErrors());
            errs.AddRange(elvotecRelay.GetErrors());
            errs.AddRange(CBtest.GetErrors());
            errs.AddRange(CTtest.GetErrors());
            errs.AddRange(CVTtest.GetErrors());
            errs.AddRange(TransTest.GetErrors());
            errs.AddRange(this.ResistanceTest.GetErrors());
            errs.AddRange(this.RTDTest.GetErrors());
            errs.AddRange(this.NezamNameh.GetErrors());
            errs.AddRange(this.QuickTest.GetErrors());
            errs.AddRange(UOVoltageTest.GetErrors());

            return errs;
        }
        #endregion IErrorWarningProvider

        /// <summary>
        /// Only overCurrentOverUnderVoltage is disposed. XRioData and HardwareData are set to null
        /// without being disposed, since they are passed in from outside and also held by the
        /// children; GlobalSetting is kept.
        /// </summary>
        public void Dispose()
        {
            try
            {
                overCurrentOverUnderVoltage?.Dispose(); overCurrentOverUnderVoltage = null;

                ErrorWarnings?.Clear(); ErrorWarnings = null;

                XRioData = null;
                HardwareData = null;
            }
            catch { }
        }
    }
}
