/*
 * Holds one result row of a transformer ratio and phase test: the tap number, tap voltage and
 * direction, the test method, phase and label, ten measured or calculated values held as Content
 * objects, an assessment text and a next-tap choice. The first constructor builds every value
 * empty with formatting tied to the shared XRio, hardware and global settings. The copy
 * constructor and Clone give the copy its own Content instances. GetXml and LoadXml carry the row
 * to and from a "Result" element. LoadXml also accepts older element names and per-phase A/B/C
 * values, which it stores in OldParameter and flags through OldMode. Errors come from the row's
 * own list plus each result value.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        [DorvaVioNew]
        public partial class Transformer_VectorGroup_TurnRatio_NoLoadTest_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            //Data
            public List<ErrorWarning> ErrorWarnings { get; set; }
            /// <summary>
            /// Context references handed to every Content and to OldParameter; the copy constructor
            /// passes the same instances on rather than copying them.
            /// </summary>
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            /// <summary>
            /// Kept as text, not a number; the constructor starts it at "1" and LoadXml overwrites
            /// it with whatever the element holds.
            /// </summary>
            public string TapNo { get; set; }
            public string TapVoltage { get; set; }
            public string Direction { get; set; }
            /// <summary>
            /// TestMethod, Phase and Label are Content objects built from enum descriptions, so
            /// they are read and written through Content.GetXml and LoadXml like the numeric
            /// results.
            /// </summary>
            public Content TestMethod { get; set; }
            public Content Phase { get; set; }
            public Content Label { get; set; }

            //Results
            public Content Vcalc { get; set; }
            /// <summary>
            /// Each result value below formats itself by its own format type (voltage, angle,
            /// current, ratio or percent deviation) through GlobalSetting.
            /// </summary>
            public Content Vin { get; set; }
            public Content RatioNom { get; set; }
            public Content PhaseNom { get; set; }
            public Content NoLoad { get; set; }
            public Content MeaVoltage { get; set; }
            public Content PhaseAct { get; set; }
            public Content PhaseDev { get; set; }
            public Content RatioAct { get; set; }
            public Content RatioDev { get; set; }
            /// <summary>
            /// Plain text, not an enum; it starts as the description of TestState.Not_Tested and
            /// LoadXml stores the element text unchanged.
            /// </summary>
            public string Assessment { get; set; }
            /// <summary>
            /// Written as the enum name by GetXml and read back with Enum.Parse, so a renamed
            /// member makes older files fail to load.
            /// </summary>
            public TransNextTap NextTap { get; set; }

            /// <summary>
            /// False unless LoadXml meets a per-phase element such as NoLoad_A or RatioAct_2; the
            /// constructor never sets it.
            /// </summary>
            public bool OldMode { get; set; }
            /// <summary>
            /// Holds the NoLoad, MeaVoltage, PhaseAct, PhaseDev, RatioAct and RatioDev values for
            /// phases A, B and C, plus three assessment strings, for results stored with separate
            /// phases.
            /// </summary>
            public OldParameters OldParameter { get; set; }

            //Functions
            #region Constructors
            public Transformer_VectorGroup_TurnRatio_NoLoadTest_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting,
                Transformer_TestObject testObject, string tapVoltagew = "", TTRDirection testmethod = TTRDirection.PriSec,
                TransPhase phase = TransPhase.PhaseA)
            {
                // The list must exist before LoadXml runs, because LoadXml adds warnings to it
                // without a null check.
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;
                // TapNo and Direction start with fixed defaults; Direction does not depend on the
                // testmethod argument.
                TapNo = "1";
                TapVoltage = tapVoltagew;
                Direction = "Prim-Sec";
                // Phase and Label take the same phase description and differ only in the third
                // Content argument.
                TestMethod = new Content(testmethod.GetDescription(), XRioData, true);
                Phase = new Content(phase.GetDescription(), XRioData, true);
                Label = new Content(phase.GetDescription(), XRioData, false);
                // All ten result values are built with the same arguments except their format
                // type, so a change to the shared range or placeholder settings has to be repeated
                // on every line.
                Vin = new Content(GlobalSetting, FormatTypes.Voltage, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                Vcalc = new Content(GlobalSetting, FormatTypes.Voltage, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                RatioNom = new Content(GlobalSetting, FormatTypes.NoUnit_Double, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                // Tooltip rule for the nominal ratio: with a = 10, a three-phase Y first winding
                // gives 10/√3 ≈ 5.774, a D first winding gives 10·√3 ≈ 17.32.
                RatioNom.ToolTipText = " if Type=3ph & W1=Y -> a/√3 \n if Type=3ph &  W1=D -> a*√3";
                PhaseNom = new Content(GlobalSetting, FormatTypes.Angle, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                NoLoad = new Content(GlobalSetting, FormatTypes.Current, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                MeaVoltage = new Content(GlobalSetting, FormatTypes.Voltage, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                PhaseAct = new Content(GlobalSetting, FormatTypes.Angle, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                PhaseDev = new Content(GlobalSetting, FormatTypes.Angle, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                RatioAct = new Content(GlobalSetting, FormatTypes.NoUnit_Double, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                RatioDev = new Content(GlobalSetting, FormatTypes.Percent_Dev, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
                Assessment = TestState.Not_Tested.GetDescription();
                NextTap = TransNextTap.Nothing;
                // Created here so that LoadXml can write per-phase values into it without first
                // checking for null.
                OldParameter = new OldParameters(XRioData, HardwareData, GlobalSetting);
            }
            /// <summary>
            /// Builds a copy from another row; other must not have been disposed, because every
            /// Content and OldParameter is read through it without null checks.
            /// </summary>
            public Transformer_VectorGroup_TurnRatio_NoLoadTest_Result(Transformer_VectorGroup_TurnRatio_NoLoadTest_Result other)
            {
                ErrorWarnings?.Clear();
                // The error list is taken through Utilities.Clone, so adding to one row's list
                // after copying does not need to show up in the other's, as far as that helper
                // copies.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                // Reference assignment: the copy and the source use the same XRio, hardware and
                // global setting objects.
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                TapNo = other.TapNo;
                TapVoltage = other.TapVoltage;
                Direction = other.Direction;
                TestMethod?.Dispose();
                // Each Content is cloned so that editing the copy's values leaves the source
                // untouched.
                TestMethod = other.TestMethod.Clone();
                Phase?.Dispose();
                Phase = other.Phase.Clone();
                Label?.Dispose();
                Label = other.Label.Clone();
                Vin?.Dispose();
                Vin = other.Vin.Clone();
                Vcalc?.Dispose();
                Vcalc = other.Vcalc.Clone();
                RatioNom?.Dispose();
                RatioNom = other.RatioNom.Clone();
                PhaseNom?.Dispose();
                PhaseNom = other.PhaseNom.Clone();
                NoLoad?.Dispose();
                NoLoad = other.NoLoad.Clone();
                MeaVoltage?.Dispose();
                MeaVoltage = other.MeaVoltage.Clone();
                PhaseAct?.Dispose();
                PhaseAct = other.PhaseAct.Clone();
                PhaseDev?.Dispose();
                PhaseDev = other.PhaseDev.Clone();
                RatioAct?.Dispose();
                RatioAct = other.RatioAct.Clone();
                RatioDev?.Dispose();
                RatioDev = other.RatioDev.Clone();
                // OldMode is copied and OldParameter gets its own copies of the per-phase values.
                OldMode = other.OldMode;
                // A fresh OldParameters is filled by writing each source value to XML and loading
                // it back, giving the copy its own per-phase values rather than sharing the
                // source's objects.
                OldParameter = new OldParameters(XRioData, HardwareData, GlobalSetting);
                OldParameter.NoLoad_A.LoadXml(other.OldParameter.NoLoad_A.GetXml());
                OldParameter.NoLoad_B.LoadXml(other.OldParameter.NoLoad_B.GetXml());
                OldParameter.NoLoad_C.LoadXml(other.OldParameter.NoLoad_C.GetXml());
                OldParameter.MeaVoltage_A.LoadXml(other.OldParameter.MeaVoltage_A.GetXml());
                OldParameter.MeaVoltage_B.LoadXml(other.OldParameter.MeaVoltage_B.GetXml());
                OldParameter.MeaVoltage_C.LoadXml(other.OldParameter.MeaVoltage_C.GetXml());
                OldParameter.PhaseAct_A.LoadXml(other.OldParameter.PhaseAct_A.GetXml());
                OldParameter.PhaseAct_B.LoadXml(other.OldParameter.PhaseAct_B.GetXml());
                OldParameter.PhaseAct_C.LoadXml(other.OldParameter.PhaseAct_C.GetXml());
                OldParameter.PhaseDev_A.LoadXml(other.OldParameter.PhaseDev_A.GetXml());
                OldParameter.PhaseDev_B.LoadXml(other.OldParameter.PhaseDev_B.GetXml());
                OldParameter.PhaseDev_C.LoadXml(other.OldParameter.PhaseDev_C.GetXml());
                OldParameter.RatioAct_A.LoadXml(other.OldParameter.RatioAct_A.GetXml());
                OldParameter.RatioAct_B.LoadXml(other.OldParameter.RatioAct_B.GetXml());
                OldParameter.RatioAct_C.LoadXml(other.OldParameter.RatioAct_C.GetXml());
                OldParameter.RatioDev_A.LoadXml(other.OldParameter.RatioDev_A.GetXml());
                OldParameter.RatioDev_B.LoadXml(other.OldParameter.RatioDev_B.GetXml());
                OldParameter.RatioDev_C.LoadXml(other.OldParameter.RatioDev_C.GetXml());
                // The per-phase assessments are strings and are assigned directly.
                OldParameter.Assessment_A = other.OldParameter.Assessment_A;
                OldParameter.Assessment_B = other.OldParameter.Assessment_B;
                OldParameter.Assessment_C = other.OldParameter.Assessment_C;
                Assessment = other.Assessment;
                NextTap = other.NextTap;
            }
            #endregion
            #region Functions
            /// <summary>
            /// Goes through the copy constructor, so a clone has its own Content instances but
            /// shares the XRio, hardware and global setting objects.
            /// </summary>
            public object Clone()
            {
                return new Transformer_VectorGroup_TurnRatio_NoLoadTest_Result(this);
            }
            /// <summary>
            /// Uses null-conditional calls, so it also runs on a disposed row; Phase, Label,
            /// TestMethod and OldParameter are not cleared here.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
                Vin?.ClearErrors();
                Vcalc?.ClearErrors();
                RatioNom?.ClearErrors();
                PhaseNom?.ClearErrors();
                NoLoad?.ClearErrors();
                MeaVoltage?.ClearErrors();
                PhaseAct?.ClearErrors();
                PhaseDev?.ClearErrors();
                RatioAct?.ClearErrors();
                RatioDev?.ClearErrors();
            }
            /// <summary>
            /// Returns a new list: the row's own warnings first, then those of the ten result
            /// values in declaration order; Phase, Label, TestMethod and OldParameter are not
            /// included.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                // Copying ErrorWarnings keeps callers from changing the row's own list; the
                // constructor throws if the list is null, as it is after Dispose.
                List<ErrorWarning> listErrorWarning = new List<ErrorWarning>(ErrorWarnings);
                listErrorWarning.AddRange(Vin.GetErrors());
                listErrorWarning.AddRange(Vcalc.GetErrors());
                listErrorWarning.AddRange(RatioNom.GetErrors());
                listErrorWarning.AddRange(PhaseNom.GetErrors());
                listErrorWarning.AddRange(NoLoad.GetErrors());
                listErrorWarning.AddRange(MeaVoltage.GetErrors());
                listErrorWarning.AddRange(PhaseAct.GetErrors());
                listErrorWarning.AddRange(PhaseDev.GetErrors());
                listErrorWarning.AddRange(RatioAct.GetErrors());
                listErrorWarning.AddRange(RatioDev.GetErrors());
                return listErrorWarning;
            }
            /// <summary>
            /// Disposes the result values and OldParameter and drops every reference; after this
            /// GetErrors, GetXml and LoadXml can no longer run because they dereference these
            /// fields directly.
            /// </summary>
            public void Dispose()
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                Vin?.Dispose();
                Vin = null;
                Vcalc?.Dispose();
                Vcalc = null;
                RatioNom?.Dispose();
                RatioNom = null;
                PhaseNom?.Dispose();
                PhaseNom = null;
                NoLoad?.Dispose();
                NoLoad = null;
                MeaVoltage?.Dispose();
                MeaVoltage = null;
                PhaseAct?.Dispose();
                PhaseAct = null;
                PhaseDev?.Dispose();
                PhaseDev = null;
                RatioAct?.Dispose();
                RatioAct = null;
                RatioDev?.Dispose();
                RatioDev = null;
                OldParameter?.Dispose();
                OldParameter = null;
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
            }
            //XML 
            public XElement GetXml(bool forReport = false)
            {
                // The root name must stay "Result", since LoadXml only accepts an element of that
                // name.
                XElement result = new XElement(XName.Get("Result"));
                result.Add(new XElement(XName.Get("TapNo"), TapNo));
                result.Add(new XElement(XName.Get("TapVoltage"), TapVoltage));
                result.Add(new XElement(XName.Get("Direction"), Direction));
                // Each Content is wrapped in an element named after the property, and LoadXml
                // reads the wrapped Content back from that element's first child node.
                result.Add(new XElement(XName.Get("Vin"), Vin.GetXml()));
                result.Add(new XElement(XName.Get("Vcalc"), Vcalc.GetXml()));
                result.Add(new XElement(XName.Get("RatioNom"), RatioNom.GetXml()));
                result.Add(new XElement(XName.Get("PhaseNom"), PhaseNom.GetXml()));
                result.Add(new XElement(XName.Get("NoLoad"), NoLoad.GetXml()));
                result.Add(new XElement(XName.Get("MeaVoltage"), MeaVoltage.GetXml()));
                result.Add(new XElement(XName.Get("PhaseAct"), PhaseAct.GetXml()));
                result.Add(new XElement(XName.Get("PhaseDev"), PhaseDev.GetXml()));
                result.Add(new XElement(XName.Get("RatioAct"), RatioAct.GetXml()));
                result.Add(new XElement(XName.Get("RatioDev"), RatioDev.GetXml()));
                result.Add(new XElement(XName.Get("Assessment"), Assessment));
                // XElement turns the enum into its member name, the text Enum.Parse expects when
                // reading.
                result.Add(new XElement(XName.Get("NextTap"), NextTap));
                result.Add(new XElement(XName.Get("Phase"), Phase.GetXml()));
                result.Add(new XElement(XName.Get("Label"), Label.GetXml()));        
                result.Add(new XElement(XName.Get("TestMethod"), TestMethod.GetXml()));
                return result;
            }
            //XML Setup 
            public void LoadXml(XElement xElement)
            {
                // Reads a "Result" element into this row; child order does not matter, because
                // each child is matched by name. Values read before a failure stay in place.
                string groupName = "Result";
                try
                {
                    // A root with another name is not read at all and only adds an "Invalid
                    // element" warning.
                    if (xElement.Name == groupName)
                    {
                        // Each child is cast to XElement; a comment or text node between elements
                        // makes the cast throw, which ends the loop and lands in the catch below.
                        for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                        {
                            switch (node.Name.LocalName)
                            {
                                // Names in this group are accepted and skipped without a warning,
                                // so older files that carry them load cleanly.
                                case "Testing":
                                case "Vcalc_2":
                                case "TTRNom_2":
                                case "MeaVoltage_4":
                                case "MeaVoltage_5":
                                case "MeaVoltage_6":
                                case "ActValueTTR_4":
                                case "ActValueTTR_5":
                                case "ActValueTTR_6":
                                case "Dispalcement_4":
                                case "Dispalcement_5":
                                case "Dispalcement_6":
                                case "NoLoad_4":
                                case "NoLoad_5":
                                case "NoLoad_6":
                                case "TestInfo.ResultDataList":
                                case "TestInfo.AnalogActualValue":
                                case "TestSetting":
                                    break;
                                case "TapNo":
                                    TapNo = node.Value;
                                    break;
                                case "TapVoltage":
                                    TapVoltage = node.Value;
                                    break;
                                case "Direction":
                                    Direction = node.Value;
                                    break;
                                case "Vin":
                                    Vin.LoadXml(node.FirstNode as XElement);
                                    break;
                                // "Vcalc_1" and "TTRNom_1" are older names read into the same
                                // Vcalc and RatioNom values as the current names.
                                case "Vcalc_1":
                                case "Vcalc":
                                    Vcalc.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "TTRNom_1":
                                case "RatioNom":
                                    RatioNom.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PhaseNom":
                                    PhaseNom.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "NoLoad":
                                    NoLoad.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "MeaVoltage":
                                    MeaVoltage.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PhaseAct":
                                    PhaseAct.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PhaseDev":
                                    PhaseDev.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "RatioAct":
                                    RatioAct.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "RatioDev":
                                    RatioDev.LoadXml(node.FirstNode as XElement);
                                    break;
                                // Numbered suffixes 1, 2 and 3 map to phases A, B and C; for
                                // example "MeaVoltage_2" is read into OldParameter.MeaVoltage_B
                                // and switches OldMode on.
                                case "NoLoad_1":
                                case "NoLoad_A":
                                    OldMode = true;
                                    OldParameter.NoLoad_A.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "NoLoad_2":
                                case "NoLoad_B":
                                    OldMode = true;
                                    OldParameter.NoLoad_B.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "NoLoad_3":
                                case "NoLoad_C":
                                    OldMode = true;
                                    OldParameter.NoLoad_C.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "MeaVoltage_1":
                                case "MeaVoltage_A":
                                    OldMode = true;
                                    OldParameter.MeaVoltage_A.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "MeaVoltage_2":
                                case "MeaVoltage_B":
                                    OldMode = true;
                                    OldParameter.MeaVoltage_B.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "MeaVoltage_3":
                                case "MeaVoltage_C":
                                    OldMode = true;
                                    OldParameter.MeaVoltage_C.LoadXml(node.FirstNode as XElement);
                                    break;
                                // "Dispalcement_N" is read into the per-phase PhaseAct values,
                                // spelling kept as it appears in stored files.
                                case "Dispalcement_1":
                                case "PhaseAct_A":
                                    OldMode = true;
                                    OldParameter.PhaseAct_A.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Dispalcement_2":
                                case "PhaseAct_B":
                                    OldMode = true;
                                    OldParameter.PhaseAct_B.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Dispalcement_3":
                                case "PhaseAct_C":
                                    OldMode = true;
                                    OldParameter.PhaseAct_C.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PhaseDev_A":
                                    OldMode = true;
                                    OldParameter.PhaseDev_A.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PhaseDev_B":
                                    OldMode = true;
                                    OldParameter.PhaseDev_B.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "PhaseDev_C":
                                    OldMode = true;
                                    OldParameter.PhaseDev_C.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "ActValueTTR_1":
                                case "RatioAct_A":
                                    OldMode = true;
                                    OldParameter.RatioAct_A.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "ActValueTTR_2":
                                case "RatioAct_B":
                                    OldMode = true;
                                    OldParameter.RatioAct_B.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "ActValueTTR_3":
                                case "RatioAct_C":
                                    OldMode = true;
                                    OldParameter.RatioAct_C.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "RatioDev_A":
                                    OldMode = true;
                                    OldParameter.RatioDev_A.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "RatioDev_B":
                                    OldMode = true;
                                    OldParameter.RatioDev_B.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "RatioDev_C":
                                    OldMode = true;
                                    OldParameter.RatioDev_C.LoadXml(node.FirstNode as XElement);
                                    break;
                                // Per-phase assessments are stored as raw text, unlike the Content
                                // values above.
                                case "Assessment_A":
                                    OldMode = true;
                                    OldParameter.Assessment_A = node.Value;
                                    break;
                                case "Assessment_B":
                                    OldMode = true;
                                    OldParameter.Assessment_B = node.Value;
                                    break;
                                case "Assessment_C":
                                    OldMode = true;
                                    OldParameter.Assessment_C = node.Value;
                                    break;
                                case "Assessment":
                                    this.Assessment = node.Value;
                                    break;
                                case "NextTap":
                                    // An unknown member name throws here, which stops reading the
                                    // remaining children and adds a single "Invalid element"
                                    // warning for the whole root.
                                    NextTap = (TransNextTap)Enum.Parse(typeof(TransNextTap), node.Value);
                                    break;
                                case "Phase":
                                    this.Phase.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "Label":
                                    this.Label.LoadXml(node.FirstNode as XElement);
                                    break;
                                case "TestMethod":
                                    TestMethod.LoadXml(node.FirstNode as XElement);
                                    break;
                                default:
                                    // Unrecognised children do not stop loading; each one adds a
                                    // warning with its name and path.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", groupName, node.Name.LocalName, Utilities.GetPath(node, "/", false), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", groupName, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    // Any exception while reading ends up here, reported against the root element
                    // rather than the child that caused it.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", groupName, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            #endregion
        }
    }
}
