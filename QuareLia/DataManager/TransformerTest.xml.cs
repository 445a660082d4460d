/*
 * Reads a transformer test object's settings from XML and defines two nested record types: a
 * per-tap voltage entry and a winding-resistance result. Each LoadXml walks the child elements by
 * local name. It hands Content-typed fields to their own loaders, parses enums and booleans in
 * place, skips known legacy names, and logs any other name as a warning in ErrorWarnings instead
 * of throwing. Any exception during a load is caught and becomes one "Invalid element" warning.
 * Each GetXml writes the nesting its LoadXml reads back, and copy constructors back every Clone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region Transformer Test Object

        public partial class Transformer_TestObject : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Read the TestObject Data from Xml - Load from XMl


            /// <summary>
            /// Load the XMl content to file
            /// </summary>
            /// <param name="xElement"></param>
            public void LoadXml(XElement xElement)
            {
                // elementType is both the root name expected here and the element field of every
                // warning this method raises.
                string elementType = "TestObject";
                try
                {
                    // The comparison uses the full XName built from the string, so a root in any
                    // XML namespace fails it, while the children below are matched by LocalName
                    // only. If xElement is null, reading Name throws and the catch records the
                    // warning with empty text and path.
                    if (xElement.Name == elementType)
                    {
                        //Fill test object 
                        for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        {
                            // Each case hands the element to a member's own parser, parses a
                            // setting in place, or ignores it. When a name appears twice, the
                            // later element wins.
                            switch (element.Name.LocalName)
                            {
                                // These names are accepted and dropped without a warning, so files
                                // carrying them still load; their content goes into no field.
                                case "ManufacturerType": // compatibility    
                                case "Tap_Up_Down": // compatibility  
                                case "WindingResistanceDevPlus":
                                case "WindingResistanceDevMinus":
                                    break;

                                //content
                                case "SerialNo":
                                    // Content-backed fields receive the whole element through
                                    // LoadXmlParse, unlike the nested classes below, which pass
                                    // only the element's first child to LoadXml.
                                    this.SerialNo.LoadXmlParse(element);
                                    break;

                                case "Manufacturer":
                                    this.Manufacturer.LoadXmlParse(element);
                                    break;

                                case "Company":
                                    this.Company.LoadXmlParse(element);
                                    break;

                                case "Country":
                                    this.Country.LoadXmlParse(element);
                                    break;

                                case "Station":
                                    this.Station.LoadXmlParse(element);
                                    break;

                                case "FeederBay":
                                    this.FeederBay.LoadXmlParse(element);
                                    break;

                                case "TransManufacturerYear":
                                    this.TransManufacturerYear.LoadXmlParse(element);
                                    break;

                                case "SystemCode":
                                    this.SystemCode.LoadXmlParse(element);
                                    break;

                                case "TestedBy":
                                    this.TestedBy.LoadXmlParse(element);
                                    break;

                                case "ApprovedBy":
                                    this.ApprovedBy.LoadXmlParse(element);
                                    break;

                                case "CoolingClass":
                                    this.CoolingClass.LoadXmlParse(element);
                                    break;

                                case "VectorGroup":
                                    this.VectorGroup.LoadXmlParse(element);
                                    break;

                                case "VectorGroupLabel":
                                    this.VectorGroupLabel.LoadXmlParse(element);
                                    break;

                                case "TempRiseWinding":
                                    this.TempRiseWinding.LoadXmlParse(element);
                                    break;

                                case "WindingResistance":
                                    this.WindingResistance.LoadXmlParse(element);
                                    break;

                                case "Power":
                                    this.Power.LoadXmlParse(element);
                                    break;

                                case "UHV":
                                    this.UHV.LoadXmlParse(element);
                                    break;

                                case "ULV":
                                    this.ULV.LoadXmlParse(element);
                                    break;

                                case "UTV":
                                    this.UTV.LoadXmlParse(element);
                                    break;

                                case "Uk":
                                    this.Uk.LoadXmlParse(element);
                                    break;

                                case "WindingTemp":
                                    this.WindingTemp.LoadXmlParse(element);
                                    break;

                                case "WindingRefTemp":
                                    this.WindingRefTemp.LoadXmlParse(element);
                                    break;

                                case "CorrectionFactorTemp":
                                    this.CorrectionFactorTemp.LoadXmlParse(element);
                                    break;

                                case "WindingTemp_W2":
                                    this.WindingTemp_W2.LoadXmlParse(element);
                                    break;

                                case "WindingRefTemp_W2":
                                    WindingRefTemp_W2.LoadXmlParse(element);
                                    break;

                                case "CorrectionFactorTemp_W2":
                                    this.CorrectionFactorTemp_W2.LoadXmlParse(element);
                                    break;

                                // These tolerance names are also dropped silently; the tolerance
                                // values kept in fields are read from TTR_Tol_Ratiodev and
                                // TTR_Tol_Phasedev below.
                                case "TTR_Tol_DevPlus":
                                case "TTR_Tol_DevMinus":
                                case "PhaseDisplacement_Tol_DevPlus":
                                case "PhaseDisplacement_Tol_DevMinus":
                                    break;

                                case "Taps_FirstVoltage":
                                    Taps_FirstVoltage.LoadXmlParse(element);
                                    break;

                                case "Taps_MiddleVoltage":
                                    Taps_MiddleVoltage.LoadXmlParse(element);
                                    break;

                                case "Taps_LastVoltage":
                                    Taps_LastVoltage.LoadXmlParse(element);
                                    break;

                                case "NoOfTaps":
                                    this.NoOfTaps.LoadXmlParse(element);
                                    break;

                                case "StartTapsNo":
                                    this.StartTapsNo.LoadXmlParse(element);
                                    break;

                                case "TTR_Tol_Ratiodev":
                                    TTR_Tol_Ratiodev.LoadXmlParse(element);
                                    break;

                                case "TTR_Tol_Phasedev":
                                    TTR_Tol_Phasedev.LoadXmlParse(element);
                                    break;

                                case "TapOpertion_Time":
                                    this.TapOpertion_Time.LoadXmlParse(element);
                                    break;

                                case "TapOpertion_Pulse":
                                    this.TapOpertion_Pulse.LoadXmlParse(element);
                                    break;

                                case "TapOpertion_Threshold":
                                    this.TapOpertion_Threshold.LoadXmlParse(element);
                                    break;

                                //settings

                                case "TestDateTime":
                                    // The literal "0" means the current local time. Any other text
                                    // goes through Utilities.ParseDouble, which also gets the
                                    // element, elementType and this object's warning list. The
                                    // result is read as an OLE Automation date, where the integer
                                    // part counts days and the fraction is the time of day. A
                                    // number outside the range FromOADate supports throws and ends
                                    // the walk in the catch.
                                    this.TestDateTime = element.Value == "0" ? DateTime.Now : DateTime.FromOADate(Utilities.ParseDouble(element, elementType, this.ErrorWarnings));
                                    break;


                                // Enum.Parse here is case-sensitive and accepts either a member
                                // name or a numeric string. A numeric string is accepted even if
                                // no member has that value. An unmatched name throws
                                // ArgumentException, which ends the walk in the catch.
                                case "VecGS1": this.VecGS1 = (VectorGroupS1)Enum.Parse(typeof(VectorGroupS1), value: element.Value);
                                    break;

                                case "VecGS2": this.VecGS2 = (VectorGroupS2)Enum.Parse(typeof(VectorGroupS2), value: element.Value);
                                    break;

                                case "VecGS3": this.VecGS3 = (VectorGroupS3)Enum.Parse(typeof(VectorGroupS3), value: element.Value);
                                    break;
                                // single phase
                                case "VecGS1_SinglePhase": this.VecGS1_SinglePhase = (VectorGroupS1_SinglePhase)Enum.Parse(typeof(VectorGroupS1_SinglePhase), value: element.Value);
                                    break;

                                case "VecGS2_SinglePhase": this.VecGS2_SinglePhase = (VectorGroupS2_SinglePhase)Enum.Parse(typeof(VectorGroupS2_SinglePhase), value: element.Value);
                                    break;

                                case "VecGS3_SinglePhase": this.VecGS3_SinglePhase = (VectorGroupS3_SinglePhase)Enum.Parse(typeof(VectorGroupS3_SinglePhase), value: element.Value);
                                    break;

                                // The odd, even and three-winding connection numbers each parse
                                // into their own enum, with the same case-sensitive rule as above.
                                case "ConNomOdd": this.ConNomOdd = (ConnectionNumberOdd)Enum.Parse(typeof(ConnectionNumberOdd), value: element.Value);
                                    break;

                                case "ConNomEven": this.ConNomEven = (ConnectionNumberEven)Enum.Parse(typeof(ConnectionNumberEven), value: element.Value);
                                    break;

                                case "ConNomThreeOdd": this.ConNomThreeOdd = (ConnectionNumberThreeOdd)Enum.Parse(typeof(ConnectionNumberThreeOdd), value: element.Value);
                                    break;

                                case "ConNomThreeEven": this.ConNomThreeEven = (ConnectionNumberThreeEven)Enum.Parse(typeof(ConnectionNumberThreeEven), value: element.Value);
                                    break;

                                // Both windings use the WindingMaterial enum, so the same names
                                // are valid for either element.
                                case "WindingMaterial": this.WindingMaterial = (WindingMaterial)Enum.Parse(typeof(WindingMaterial), value: element.Value);
                                    break;

                                case "WindingMaterial_W2": WindingMaterial_W2 = (WindingMaterial)Enum.Parse(typeof(WindingMaterial), value: element.Value);
                                    break;

                                // Maps the side labels "HV" and "LV" to the enum names "S1" and
                                // "S2" before parsing; any other text is parsed as written. So a
                                // stored "HV" and a stored "S1" load to the same value.
                                case "TapChngerSide":
                                    this.TapChngerSide = (SideOfTransformer)Enum.Parse(typeof(SideOfTransformer),
                                        value: element.Value == "HV" ? "S1" : element.Value == "LV" ? "S2" : element.Value);
                                    break;

                                case "TapChngerType": this.TapChngerType = (TapChangerType)Enum.Parse(typeof(TapChangerType), value: element.Value);
                                    break;

                                // bool.Parse accepts "True" or "False" in any letter case,
                                // ignoring surrounding whitespace. Text such as "1", "0", "yes" or
                                // an empty value throws and ends the walk in the catch.
                                case "EqualTap": this.EqualTap = Boolean.Parse(value: element.Value);
                                    break;

                                case "ThreeWinding": this.ThreeWinding = bool.Parse(value: element.Value);
                                    break;

                                case "SinglePhase": this.SinglePhase = bool.Parse(value: element.Value);
                                    break;

                                case "UHVFactor": this.UHVFactor = bool.Parse(value: element.Value);
                                    break;

                                case "ULVFactor": this.ULVFactor = bool.Parse(value: element.Value);
                                    break;

                                case "UTVFactor": this.UTVFactor = bool.Parse(value: element.Value);
                                    break;

                                case "EasyMode": this.EasyMode = bool.Parse(value: element.Value);
                                    break;

                                // Rebuilds the tap table: existing rows are disposed and cleared,
                                // then one entry is built for each VoltageValue child, in document
                                // order. Other child names under this element are ignored without
                                // a warning.
                                case "dt_Trans_TestObject":
                                    Transformer_TestObject_VoltageValue t;
                                    // Clearing before adding means a second dt_Trans_TestObject
                                    // element replaces the taps from the first rather than
                                    // extending them.
                                    Utilities.DisposeClear(this.dt_Trans_TestObject.Rows);
                                    List<XElement> xElements = element.Elements(XName.Get("VoltageValue")).ToList();
                                    for (int i = 0; i < xElements.Count; i++)
                                    {
                                        // Each entry shares this object's XRioData, HardwareData
                                        // and GlobalSetting references.
                                        t = new Transformer_TestObject_VoltageValue(this.XRioData, this.HardwareData, this.GlobalSetting);
                                        // The tap number defaults to the 1-based position, so
                                        // three VoltageValue children get "1", "2" and "3". It is
                                        // set before LoadXml, so a TapNo stored inside the entry
                                        // overrides it.
                                        t.TapNo.SText = (i + 1).ToString();
                                        t.LoadXml(xElements[i]);
                                        // The entry is added only after its own XML has been read,
                                        // so Trans_Tap_Add sees the loaded tap number and voltage.
                                        this.Trans_Tap_Add(t);
                                    }
                                    break;

                                case "TapOperation": this.TapOperation = (TapOperationType)Enum.Parse(typeof(TapOperationType), value: element.Value);
                                    break;

                                case "TapOperationAuto": this.TapOperationAuto = (TapOperationAutomatic)Enum.Parse(typeof(TapOperationAutomatic), value: element.Value);
                                    break;

                                // Tap_Inprogress_Binary parses into TransTestObject, a different
                                // enum from the two that follow, so its valid names differ from
                                // theirs.
                                case "Tap_Inprogress_Binary": this.Tap_Inprogress_Binary =
                                        (TransTestObject)Enum.Parse(typeof(TransTestObject), value: element.Value);
                                    break;

                                case "Tap_Inprogress_Reverse": this.Tap_Inprogress_Reverse =
                                        (InprogressBinaryCondition)Enum.Parse(typeof(InprogressBinaryCondition), value: element.Value);
                                    break;

                                case "BinaryType": this.BinaryType =
                                        (InprogressBinaryType)Enum.Parse(typeof(InprogressBinaryType), value: element.Value);
                                    break;


                                // Same parsing rule as the other enum settings: the name must
                                // match a TapChangerCalculate member exactly.
                                case "TapValueCalculated":
                                    this.TapValueCalculated =
                                        (TapChangerCalculate)Enum.Parse(typeof(TapChangerCalculate), value: element.Value);
                                    break;
                                // An unrecognized child becomes a Warning carrying its local name
                                // and path, and loading continues with the next sibling.
                                default:
                                    this.ErrorWarnings.Add(item: new ErrorWarning(type: "Unknown element", element: elementType, textfield: element.Name.LocalName, path: element.GetPath(), errorwarningtype: ErrorWarningTypes.Warning));
                                    break;
                            }
                        }

                        // Runs once, after every child has been read, so it works from the final
                        // settings and the rebuilt tap table. It is skipped when the root name
                        // does not match or an exception was caught.
                        this.CalculateAllTapVoltageAndTapNo();
                    }
                    else
                        this.ErrorWarnings.Add(item: new ErrorWarning(type: "Invalid element", element: elementType, textfield: xElement == null ? "" : xElement.Name.LocalName, path: xElement == null ? "" : xElement.GetPath(), errorwarningtype: ErrorWarningTypes.Warning));
                }
                catch
                {
                    // Every exception ends up as this single warning with the root's name and
                    // path, so a caller learns of a failed load only through ErrorWarnings. The
                    // null checks keep this line itself from throwing when xElement is null.
                    this.ErrorWarnings.Add(item: new ErrorWarning(type: "Invalid element", element: elementType, textfield: xElement == null ? "" : xElement.Name.LocalName, path: xElement == null ? "" : xElement.GetPath(), errorwarningtype: ErrorWarningTypes.Warning));
                }
            }

            #endregion Load from XMl






            #region Transformer_TestObject_VoltageValue

            /// <summary>
            /// One row of the tap table: a tap number and a voltage, both held as Content.
            /// Transformer_TestObject creates one per VoltageValue element and adds it with
            /// Trans_Tap_Add.
            /// </summary>
            public class Transformer_TestObject_VoltageValue : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
            {
                #region Constructors

                /// <summary>
                /// Starts with an empty warning list and a blank TapNo text. Value is a
                /// voltage-formatted numeric Content. The three context objects are kept by
                /// reference and passed into both Contents.
                /// </summary>
                public Transformer_TestObject_VoltageValue(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
                {
                    this.ErrorWarnings = new List<ErrorWarning>();
                    this.XRioData = xRioData;
                    this.HardwareData = hardwareData;
                    this.GlobalSetting = globalSetting;

                    this.TapNo = new Content("", this.XRioData, false);
                    // Value's range and display arguments are the same ones the result class below
                    // gives its numeric Contents.
                    this.Value = new Content(GlobalSetting: this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                }

                /// <summary>
                /// Copy constructor behind Clone. The three context objects are assigned directly,
                /// not cloned. ErrorWarnings, TapNo and Value are taken from Clone calls on the
                /// source's members.
                /// </summary>
                public Transformer_TestObject_VoltageValue(Transformer_TestObject_VoltageValue other)
                {
                    this.ErrorWarnings?.Clear();
                    this.ErrorWarnings = other.ErrorWarnings.Clone();
                    this.XRioData = other.XRioData;
                    this.HardwareData = other.HardwareData;
                    this.GlobalSetting = other.GlobalSetting;

                    this.TapNo?.Dispose();
                    this.TapNo = other.TapNo.Clone();
                    this.Value?.Dispose();
                    this.Value = other.Value.Clone();
                }

                #endregion Constructors


                #region Clone
                /// <summary>
                /// Returns object to satisfy ICloneable, so callers cast the result back to
                /// Transformer_TestObject_VoltageValue.
                /// </summary>
                public object Clone()
                    => new Transformer_TestObject_VoltageValue(this);

                #endregion Clone


                #region ClearErrors
                /// <summary>
                /// Clears this entry's own warnings and also those held inside TapNo and Value.
                /// </summary>
                public void ClearErrors()
                {
                    this.ErrorWarnings?.Clear();
                    this.TapNo.ClearErrors();
                    this.Value.ClearErrors();
                }
                #endregion  ClearErrors

                #region GetErrors
                /// <summary>
                /// Returns a new list holding only this entry's own warnings, so the caller can
                /// change it without touching ErrorWarnings. Warnings kept inside TapNo and Value
                /// are not included, whereas Transformer_WindingResistance_Result.GetErrors merges
                /// its Contents' warnings in.
                /// </summary>
                public List<ErrorWarning> GetErrors() => new List<ErrorWarning>(this.ErrorWarnings);
                #endregion GetErrors


                #region IDisposable Support
                #region  IDisposable Support
                /// <summary>
                /// Empties the warning list, drops the context references, and disposes both
                /// Contents, leaving TapNo and Value null. ClearErrors, GetXml and LoadXml all use
                /// those two members without null checks.
                /// </summary>
                public void Dispose()
                {
                    this.ErrorWarnings?.Clear();
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;

                    this.TapNo.Dispose();
                    this.TapNo = null;
                    this.Value.Dispose();
                    this.Value = null;

                }
                #endregion  IDisposable Support

                #endregion IDisposable Support


                #region Contents
                /// <summary>
                /// Holds only warnings raised by this entry's own LoadXml; TapNo and Value keep
                /// their own.
                /// </summary>
                public List<ErrorWarning> ErrorWarnings { get; set; }
                public XRioDataContainer XRioData { get; set; }
                public HardwareConfiguration HardwareData { get; set; }
                public GlobalSetting GlobalSetting { get; set; }

                public Content TapNo { get; set; }
                public Content Value { get; set; }


                #endregion Contents

                #region GetXml/LoadXml of VoltageValue 

                /// <summary>
                /// Writes a VoltageValue element whose TapNo and Value children each wrap the
                /// Content's own XML; LoadXml reads back exactly this nesting. forReport does not
                /// change the output.
                /// </summary>
                public XElement GetXml(bool forReport = false)
                {
                    XElement xElement = new XElement(XName.Get("VoltageValue"));

                    xElement.Add(new XElement(XName.Get("TapNo"), this.TapNo.GetXml()));
                    xElement.Add(new XElement(XName.Get("Value"), this.Value.GetXml()));

                    return xElement;
                }

                /// <summary>
                /// Mirror of GetXml: for each known wrapper child, its first node is handed to the
                /// matching Content.
                /// </summary>
                public void LoadXml(XElement xElement)
                {
                    string elementType = "VoltageValue";
                    try
                    {
                        // Any root other than VoltageValue is recorded as "Invalid element" and
                        // nothing is read.
                        if (xElement .Name== elementType)
                        {
                            // As in the outer loader, an exception anywhere in the walk ends it in
                            // the catch, and fields already read stay loaded.
                            for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                            {
                                switch (element.Name.LocalName)
                                {
                                    // FirstNode as XElement yields null when the wrapper is empty
                                    // or starts with text; how the Content treats null is decided
                                    // by its LoadXml.
                                    case "TapNo": this.TapNo.LoadXml(element.FirstNode as XElement);
                                        break;

                                    case "Value": this.Value.LoadXml(element.FirstNode as XElement);
                                        break;

                                    // Any other child name is recorded as a warning and skipped.
                                    default:
                                        this.ErrorWarnings.Add(item: new ErrorWarning(type: "Unknown element", element: elementType, textfield: element.Name.LocalName, path: element.GetPath(), errorwarningtype: ErrorWarningTypes.Warning));
                                        break;
                                }
                            }
                        }
                        else
                            this.ErrorWarnings.Add(item: new ErrorWarning(type: "Invalid element", element: elementType, textfield: xElement.Name.LocalName, path: xElement.GetPath(), errorwarningtype: ErrorWarningTypes.Warning));
                    }
                    catch
                    {
                        this.ErrorWarnings.Add(item: new ErrorWarning(type: "Invalid element", element: elementType, textfield: xElement.Name.LocalName, path: xElement.GetPath(), errorwarningtype: ErrorWarningTypes.Warning));
                    }
                }

                #endregion GetXml/LoadXml of VoltageValue 

            }
            #endregion Transformer_TestObject_VoltageValue

        }

        #endregion Transformer Test Object


        #region Transformer WindingResistance Result

        #region WindingResistance_Result
        /// <summary>
        /// One winding-resistance result for a single tap, side and phase. It keeps time, voltage,
        /// current, impedance and percent-deviation values as Content, the tap number as plain
        /// text, and the side and next-tap step as enums. Its GetXml and LoadXml round-trip a
        /// Result element.
        /// </summary>
        public class Transformer_WindingResistance_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Constructors

            /// <summary>
            /// The defaults describe tap "1" on phase A. Phase and Label both start from the
            /// phase's description text. Side starts at HV and NextTap at Nothing.
            /// </summary>
            public Transformer_WindingResistance_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Transformer_TestObject testObject, string tapNo = "1", TransPhase phase = TransPhase.PhaseA, string tapVoltage = "")
            {
                this.ErrorWarnings = new List<ErrorWarning>();
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;

                this.TapNo = tapNo;
                this.Side = WRTrans.HV; // This will change according to the flow.
                this.Phase = new Content(phase.GetDescription(), this.XRioData, true);
                this.Label = new Content(phase.GetDescription(), this.XRioData, false);
                // All eight numeric Contents share the same range and flag arguments and differ
                // only in format. Time is a time; VDC is a voltage; IDC is a current. Ract and
                // Rcorr are impedances, and Error, ErrorNom and Rdev are percent deviations.
                this.Time = new Content(GlobalSetting: this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                this.VDC = new Content(GlobalSetting: this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                this.IDC = new Content(GlobalSetting: this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                this.Ract = new Content(GlobalSetting: this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                this.Error = new Content(GlobalSetting: this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                this.ErrorNom = new Content(GlobalSetting: this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                this.Rcorr = new Content(GlobalSetting: this.GlobalSetting, FormatTypes.Impedance, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                this.Rdev = new Content(GlobalSetting: this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0d, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                this.NextTap = TransNextTap.Nothing;
            }
            /// <summary>
            /// Copy constructor behind Clone. TapNo, Side and NextTap are assigned directly, the
            /// context objects are shared by reference, and every Content and the warning list come
            /// from Clone calls on the source.
            /// </summary>
            public Transformer_WindingResistance_Result(Transformer_WindingResistance_Result other)
            {
                this.ErrorWarnings = other.ErrorWarnings.Clone();
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;

                this.TapNo = other.TapNo;
                this.Side = other.Side;
                this.Phase?.Dispose();
                this.Phase = other.Phase.Clone();
                this.Label?.Dispose();
                this.Label = other.Label.Clone();
                this.Time?.Dispose();
                this.Time = other.Time.Clone();
                this.VDC?.Dispose();
                this.VDC = other.VDC.Clone();
                this.IDC?.Dispose();
                this.IDC = other.IDC.Clone();
                this.Ract?.Dispose();
                this.Ract = other.Ract.Clone();
                this.Error?.Dispose();
                this.Error = other.Error.Clone();
                this.ErrorNom?.Dispose();
                this.ErrorNom = other.ErrorNom.Clone();
                this.Rcorr?.Dispose();
                this.Rcorr = other.Rcorr.Clone();
                this.Rdev?.Dispose();
                this.Rdev = other.Rdev.Clone();
                this.NextTap = other.NextTap;
            }

            #endregion Constructors

            #region Clone
            /// <summary>
            /// Returns object to satisfy ICloneable; callers cast back to
            /// Transformer_WindingResistance_Result.
            /// </summary>
            public object Clone()
                => new Transformer_WindingResistance_Result(this);

            #endregion Clone


            #region ClearErrors
            /// <summary>
            /// Clears warnings on this result and on its eight numeric Contents; Phase and Label
            /// are not touched.
            /// </summary>
            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
                this.Time?.ClearErrors();
                this.VDC?.ClearErrors();
                this.IDC?.ClearErrors();
                this.Ract?.ClearErrors();
                this.Error?.ClearErrors();
                this.ErrorNom?.ClearErrors();
                this.Rdev?.ClearErrors();
                this.Rcorr?.ClearErrors();

            }
            #endregion  ClearErrors

            #region GetErrors
            /// <summary>
            /// Builds a new list: this result's own warnings first, then those of Time, VDC, IDC,
            /// Ract, Error, ErrorNom, Rcorr and Rdev in that order. Phase and Label are not
            /// queried.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> lErrorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
                lErrorWarnings.AddRange(this.Time.GetErrors());
                lErrorWarnings.AddRange(this.VDC.GetErrors());
                lErrorWarnings.AddRange(this.IDC.GetErrors());
                lErrorWarnings.AddRange(this.Ract.GetErrors());
                lErrorWarnings.AddRange(this.Error.GetErrors());
                lErrorWarnings.AddRange(this.ErrorNom.GetErrors());
                lErrorWarnings.AddRange(this.Rcorr.GetErrors());
                lErrorWarnings.AddRange(this.Rdev.GetErrors());

                return lErrorWarnings;
            }
            #endregion GetErrors


            #region Dispose
            /// <summary>
            /// Drops the context references, then disposes and nulls the eight numeric Contents.
            /// Because each call is null-conditional, a second Dispose finds them null and skips
            /// them.
            /// </summary>
            public void Dispose()
            {
                this.ErrorWarnings?.Clear();
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;

                this.Time?.Dispose();
                this.Time = null;
                this.VDC?.Dispose();
                this.VDC = null;
                this.IDC?.Dispose();
                this.IDC = null;
                this.Ract?.Dispose();
                this.Ract = null;
                this.Error?.Dispose();
                this.Error = null;
                this.ErrorNom?.Dispose();
                this.ErrorNom = null;
                this.Rcorr?.Dispose();
                this.Rcorr = null;
                this.Rdev?.Dispose();
                this.Rdev = null;
            }
            #endregion IDisposable Support


            #region Contents
            /// <summary>
            /// Receives warnings from this result's LoadXml only; each Content keeps its own, and
            /// GetErrors merges them.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            public Content Phase { get; set; }
            public Content Label { get; set; }
            /// <summary>
            /// TapNo is plain text, not Content, so it is written and read as the element's text
            /// with no parsing or range check.
            /// </summary>
            public string TapNo { get; set; }
            /// <summary>
            /// GetXml writes Side and NextTap as their enum member names, which LoadXml parses back
            /// with Enum.Parse.
            /// </summary>
            public WRTrans Side { get; set; }
            public TransNextTap NextTap { get; set; }


            public Content Time { get; set; }
            public Content IDC { get; set; }
            public Content VDC { get; set; }
            public Content Ract { get; set; }
            public Content Error { get; set; }
            public Content ErrorNom { get; set; }
            public Content Rcorr { get; set; }
            public Content Rdev { get; set; }

            #endregion Contents

            #region GetXML/LoadXml

            /// <summary>
            /// Fixed-order layout that LoadXml reads back. TapNo, Side and NextTap become text
            /// children; every other field becomes a wrapper element around its Content's XML.
            /// forReport does not change the output.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement xElement = new XElement(XName.Get("Result"));

                xElement.Add(new XElement(XName.Get("TapNo"), this.TapNo));
                xElement.Add(new XElement(XName.Get("Side"), this.Side));
                xElement.Add(new XElement(XName.Get("Phase"), this.Phase.GetXml()));
                xElement.Add(new XElement(XName.Get("Label"), this.Label.GetXml()));
                xElement.Add(new XElement(XName.Get("Time"), this.Time.GetXml()));
                xElement.Add(new XElement(XName.Get("VDC"), this.VDC.GetXml()));
                xElement.Add(new XElement(XName.Get("IDC"), this.IDC.GetXml()));
                xElement.Add(new XElement(XName.Get("Ract"), this.Ract.GetXml()));
                xElement.Add(new XElement(XName.Get("Error"), this.Error.GetXml()));
                xElement.Add(new XElement(XName.Get("ErrorNom"), this.ErrorNom.GetXml()));
                xElement.Add(new XElement(XName.Get("Rcorr"), this.Rcorr.GetXml()));
                xElement.Add(new XElement(XName.Get("Rdev"), this.Rdev.GetXml()));
                xElement.Add(new XElement(XName.Get("NextTap"), this.NextTap));

                return xElement;
            }

            public void LoadXml(XElement xElement)
            {
                string elementType = "Result";
                try
                {
                    // Same name test as the other loaders: a mismatch adds an "Invalid element"
                    // warning and leaves every field unchanged.
                    if (xElement.Name == elementType)
                    {
                        // Starts true and is cleared only when an ErrorNom child is read, which
                        // lets the step after the loop tell whether the file supplied it.
                        bool errorNOMisNotIncluded = true;
                        for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        {
                            switch (element.Name.LocalName)
                            {
                                // Names that have no matching field are skipped without a warning,
                                // so elements such as Rref or TapVoltage in a file load without
                                // noise.
                                case "Testing":
                                case "TapVoltage":
                                case "Rref":
                                case "TempCorrention":
                                case "TestInfo.ResultDataList":
                                case "TestInfo.AnalogActualValue":
                                case "TestSetting":
                                case "MeasuredRessistance": break;

                                case "Phase": this.Phase.LoadXml(element.FirstNode as XElement);
                                    break;

                                case "Label": this.Label.LoadXml(element.FirstNode as XElement);
                                    break;

                                // Taken verbatim, so a stored "2" stays "2" and is not checked
                                // against the tap table.
                                case "TapNo": this.TapNo = element.Value;
                                    break;

                                // Parsed case-sensitively; a name that is not a WRTrans member
                                // throws and sends the load to the catch.
                                case "Side": this.Side = (WRTrans)Enum.Parse(typeof(WRTrans), value: element.Value);
                                    break;

                                case "Time": this.Time.LoadXml(element.FirstNode as XElement);
                                    break;

                                case "VDC": this.VDC.LoadXml(element.FirstNode as XElement);
                                    break;

                                case "IDC": this.IDC.LoadXml(element.FirstNode as XElement);
                                    break;

                                case "Ract": this.Ract.LoadXml(element.FirstNode as XElement);
                                    break;

                                case "Error": this.Error.LoadXml(element.FirstNode as XElement);
                                    break;

                                // Records that ErrorNom came from the file, so the step after the
                                // loop leaves it alone.
                                case "ErrorNom":
                                    this.ErrorNom.LoadXml(element.FirstNode as XElement);
                                    errorNOMisNotIncluded = false;
                                    break;

                                case "Rcorr": this.Rcorr.LoadXml(element.FirstNode as XElement);
                                    break;

                                case "Rdev": this.Rdev.LoadXml(element.FirstNode as XElement);
                                    break;

                                case "NextTap": this.NextTap = (TransNextTap)Enum.Parse(typeof(TransNextTap), value: element.Value);
                                    break;

                                default:
                                    this.ErrorWarnings.Add(item: new ErrorWarning(type: "Unknown element", element: elementType, textfield: element.Name.LocalName, path: element.GetPath(), errorwarningtype: ErrorWarningTypes.Warning));
                                    break;
                            }
                        }

                        // Only when no ErrorNom element was read, ErrorNom takes the loaded Error
                        // value: a file with Error 0.5 and no ErrorNom reads back with ErrorNom
                        // 0.5 as well. If Error was missing too, ErrorNom gets whatever Error
                        // currently holds.
                        if (errorNOMisNotIncluded)
                        {   // there are file which didn't included ErrorNom
                            this.ErrorNom.Value = this.Error.Value;
                        }
                    }
                    else
                        this.ErrorWarnings.Add(item: new ErrorWarning(type: "Invalid element", element: elementType, textfield: xElement.Name.LocalName, path: xElement.GetPath(), errorwarningtype: ErrorWarningTypes.Warning));
                }
                catch
                {
                    // Every exception becomes this one warning. Fields read before the failure
                    // keep their values, and the ErrorNom step above does not run.
                    this.ErrorWarnings.Add(item: new ErrorWarning(type: "Invalid element", element: elementType, textfield: xElement.Name.LocalName, path: xElement.GetPath(), errorwarningtype: ErrorWarningTypes.Warning));
                }
            }

            #endregion GetXml/LoadXml

        }
        #endregion WindingResistance_Result

        #endregion Transformer  WindingResistance Result

    }
}
