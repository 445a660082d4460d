/*
 * Bundles seven instrument test objects (CB, CT, CVT, Transformer, Resistance, RTD, UOV) with a
 * shared GlobalSetting, and passes each package-level operation on to each of them in that fixed
 * order. GetXml wraps each object's XML in an element named after its property. LoadXml reads the
 * same wrapper back and hands its first child to the matching object, after pushing the package's
 * GlobalSetting into it. Errors live in two places: the package's own list, which holds problems
 * with the package element itself, and each test object's list. GetErrors merges them and
 * ClearErrors empties all of them. Clone goes through the copy constructor, and Dispose releases
 * every child.
 */
using System;
using System.Collections.Generic;
using QuareLia.Interfaces;
using System.Xml.Linq;
using QuareLia.DataManager;
using static QuareLia.DataManager.CBTest;
using static QuareLia.DataManager.CTTest;
using static QuareLia.DataManager.CVTTest;
using static QuareLia.DataManager.RTDTest;
using static QuareLia.DataManager.ResistanceTest;
using static QuareLia.DataManager.TransformerTest;
using static QuareLia.DataManager.FunctionTest_UOV;

namespace QuareLia.Global
{
    public class InstrumentTestObjectPackage : IXmlProvider, IErrorWarningProvider, ICloneable, IDisposable
    {
        /// <summary>
        /// Holds only warnings raised while loading the package element itself; each test object
        /// keeps its own list, which GetErrors appends.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Passed to each test object at construction, shared by reference with the source in the
        /// copy constructor, and set to null in Dispose.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        public CB_TestObject CB { get; set; }
        public CT_TestObject CT { get; set; }
        public CVT_TestObject CVT { get; set; }
        public Transformer_TestObject Transformer { get; set; }
        public Resistance_TestObject Resistance { get; set; }
        public RTD_TestObject RTD { get; set; }
        public Function_TestObject UOV { get; set; }

        /// <summary>
        /// Creates all seven test objects up front, so the other members call into them without
        /// null checks; each receives the values of XRioData, HardwareData and GlobalSetting as
        /// they stand at this point.
        /// </summary>
        public InstrumentTestObjectPackage(GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            this.GlobalSetting = globalSetting;

            CB = new CB_TestObject(XRioData, HardwareData, GlobalSetting); 
            CT = new CT_TestObject(XRioData, HardwareData, GlobalSetting);
            CVT = new CVT_TestObject(XRioData, HardwareData, GlobalSetting);
            Transformer = new Transformer_TestObject(XRioData, HardwareData, GlobalSetting);
            Resistance = new Resistance_TestObject(XRioData, HardwareData, GlobalSetting);
            RTD = new RTD_TestObject(XRioData, HardwareData, GlobalSetting);
            UOV = new Function_TestObject(XRioData, HardwareData, GlobalSetting);
        }

        /// <summary>
        /// Copy constructor used by Clone: the error list comes from Clone&lt;ErrorWarning&gt;()
        /// and each test object from its own Clone, while XRioData, HardwareData and GlobalSetting
        /// point to the same instances as in other.
        /// </summary>
        public InstrumentTestObjectPackage(InstrumentTestObjectPackage other)
        {
            ErrorWarnings = other.ErrorWarnings.Clone<ErrorWarning>();
            XRioData = other.XRioData;
            HardwareData = other.HardwareData;
            GlobalSetting = other.GlobalSetting;
            CB?.Dispose();
            CB = (CB_TestObject)other.CB.Clone();
            CT?.Dispose();
            CT = (CT_TestObject)other.CT.Clone();
            CVT?.Dispose();
            CVT = (CVT_TestObject)other.CVT.Clone();
            Transformer?.Dispose();
            Transformer = (Transformer_TestObject)other.Transformer.Clone();
            Resistance?.Dispose();
            Resistance = (Resistance_TestObject)other.Resistance.Clone();
            RTD?.Dispose();
            RTD = (RTD_TestObject)other.RTD.Clone();
            UOV?.Dispose();
            UOV = (Function_TestObject)other.UOV.Clone();
        }

        /// <summary>
        /// Resets errors at every level: the package list first, then each test object's list.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            CB.ClearErrors();
            CT.ClearErrors();
            CVT.ClearErrors();
            Transformer.ClearErrors();
            Resistance.ClearErrors();
            RTD.ClearErrors();
            UOV.ClearErrors();
        }

        public object Clone()
        {
            return new InstrumentTestObjectPackage(this);
        }

        /// <summary>
        /// Starts from a new list built from ErrorWarnings, so appending the children's errors
        /// leaves the package's own list unchanged; the order is package first, then CB, CT, CVT,
        /// Transformer, Resistance, RTD, UOV.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            result.AddRange(CB.GetErrors());
            result.AddRange(CT.GetErrors());
            result.AddRange(CVT.GetErrors());
            result.AddRange(Transformer.GetErrors());
            result.AddRange(Resistance.GetErrors());
            result.AddRange(RTD.GetErrors());
            result.AddRange(UOV.GetErrors());
            return result;
        }

        /// <summary>
        /// Each child's XML is nested in a wrapper named after the property, such as a CB element
        /// holding the CB object's XML; LoadXml depends on this layout and reads only the wrapper's
        /// first node.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement eInstrumentTestObjectPackage = new XElement(XName.Get("InstrumentTestObjectPackage"));
            eInstrumentTestObjectPackage.Add(new XElement(XName.Get("CB"), CB.GetXml()));
            eInstrumentTestObjectPackage.Add(new XElement(XName.Get("CT"), CT.GetXml()));
            eInstrumentTestObjectPackage.Add(new XElement(XName.Get("CVT"), CVT.GetXml()));
            eInstrumentTestObjectPackage.Add(new XElement(XName.Get("Transformer"), Transformer.GetXml()));
            eInstrumentTestObjectPackage.Add(new XElement(XName.Get("Resistance"), Resistance.GetXml()));
            eInstrumentTestObjectPackage.Add(new XElement(XName.Get("RTD"), RTD.GetXml()));
            eInstrumentTestObjectPackage.Add(new XElement(XName.Get("UOV"), UOV.GetXml()));
            return eInstrumentTestObjectPackage;
        }

        /// <summary>
        /// Accepts only an element named InstrumentTestObjectPackage; any other name is recorded as
        /// an Invalid element warning and nothing is loaded. Children are matched by wrapper name,
        /// and a test object with no matching wrapper keeps its current state.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string pathTag = "InstrumentTestObjectPackage";
            try
            {
                if (xElement.Name.LocalName == pathTag)
                {
                    // Walks sibling nodes by casting each to XElement; a non-element node such as
                    // a comment or text makes the cast throw, which ends the walk in the catch
                    // block and keeps the children loaded so far.
                    for (XElement eInstrumentTestObjectPackage = (XElement)xElement.FirstNode; eInstrumentTestObjectPackage != null; eInstrumentTestObjectPackage = (XElement)eInstrumentTestObjectPackage.NextNode)
                    {
                        switch (eInstrumentTestObjectPackage.Name.LocalName)
                        {
                            case "CB":
                                // Gives the child the same GlobalSetting instance as the package
                                // before it loads; every case below repeats this step.
                                if (CB.GlobalSetting != this.GlobalSetting) CB.GlobalSetting = this.GlobalSetting;
                                CB.LoadXml(eInstrumentTestObjectPackage.FirstNode as XElement);
                                break;
                            case "CT":
                                if (CT.GlobalSetting != this.GlobalSetting) CT.GlobalSetting = this.GlobalSetting;
                                CT.LoadXml(eInstrumentTestObjectPackage.FirstNode as XElement);
                                break;
                            case "CVT":
                                if (CVT.GlobalSetting != this.GlobalSetting) CVT.GlobalSetting = this.GlobalSetting;
                                CVT.LoadXml(eInstrumentTestObjectPackage.FirstNode as XElement);
                                break;
                            case "Transformer":
                                if (Transformer.GlobalSetting != this.GlobalSetting) Transformer.GlobalSetting = this.GlobalSetting;
                                Transformer.LoadXml(eInstrumentTestObjectPackage.FirstNode as XElement);
                                break;
                            case "Resistance":
                                if (Resistance.GlobalSetting != this.GlobalSetting) Resistance.GlobalSetting = this.GlobalSetting;
                                Resistance.LoadXml(eInstrumentTestObjectPackage.FirstNode as XElement);
                                break;
                            case "RTD":
                                if (RTD.GlobalSetting != this.GlobalSetting) RTD.GlobalSetting = this.GlobalSetting;
                                RTD.LoadXml(eInstrumentTestObjectPackage.FirstNode as XElement);
                                break;
                            case "UOV":
                                if (UOV.GlobalSetting != this.GlobalSetting) UOV.GlobalSetting = this.GlobalSetting;
                                UOV.LoadXml(eInstrumentTestObjectPackage.FirstNode as XElement);
                                break;
                            
                            // An unrecognised wrapper is recorded as a warning and skipped, and
                            // the loop goes on with the next sibling.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", pathTag, eInstrumentTestObjectPackage.Name.LocalName, eInstrumentTestObjectPackage.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", pathTag, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                // Any exception from a child's LoadXml or from the node walk ends up here as one
                // warning against the package element, and later siblings are not loaded.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", pathTag, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears and drops the error list and the shared references, then disposes every child;
        /// exceptions are swallowed. After this ErrorWarnings is null, so GetErrors, ClearErrors
        /// and LoadXml must not be called.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
                CB?.Dispose();
                CT?.Dispose();
                CVT?.Dispose();
                Transformer?.Dispose();
                Resistance?.Dispose();
                RTD?.Dispose();
                UOV?.Dispose();
            }
            catch
            {
            }
        }
    }
}
