/*
 * Holds the settings and results of one quick overcurrent test as a set of Content values, and
 * handles their copying, error collection, disposal and XML round trip. The main constructor fills
 * every Content with defaults bound to the shared XRioData and GlobalSetting. The copy constructor
 * behind Clone deep-copies each Content while sharing those references. GetXml wraps each
 * Content's XML in a child named after its property, and LoadXml routes those child names back
 * into the same Content objects, so the Contents must exist before loading. CalcInomOvercurrent
 * derives an inverse-time trip time into InomOC from Is, IsTime and a test current.
 */
using QuareLia.Interfaces;
using QuareLia.Arithmetic;
using System.Collections.Generic;
using System.Xml.Linq;
using System;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Each interface operation is spread over the Content properties. GetErrors and GetXml do no
    /// null checks, so every Content property must stay set while they are used.
    /// </summary>
    public class QuickTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Contents of phase
        /// </summary>
        public Content Phase { get; set; }

        /// <summary>
        /// Warnings raised by LoadXml itself; each Content keeps its own list, and GetErrors merges
        /// the two. Dispose sets this to null.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Handed to every Content built here and shared with clones, so Dispose only drops this
        /// reference instead of disposing it.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        public Content Is { get; set; }
        public Content IsTime { get; set; }
        /// <summary>
        /// Written as the enum's name text and read back with Enum.Parse. CalcInomOvercurrent does
        /// not read it and takes the curve name as a separate string instead.
        /// </summary>
        public CurveTypeOvercurrent TypeOvercurrent { get; set; }
        public Content Iins { get; set; }
        public Content IinsTime { get; set; }
        public Content StartValue { get; set; }
        public Content PickupAct { get; set; }
        public Content DropAct { get; set; }
        public Content TimeIn2 { get; set; }
        public Content TimeIn4 { get; set; }
        public Content TimeHighSet { get; set; }
        /// <summary>
        /// Starts at -1 here, but the copy constructor does not set it, so a clone holds 0. GetXml
        /// does not write it, so LoadXml leaves it unchanged.
        /// </summary>
        public int IntStep { get; set; }
        public Content InomOC { get; set; }
        public Content DevTimeIn2 { get; set; }
        public Content DevTimeIn4 { get; set; }
        public Content DevTimeHighSet { get; set; }
        /// <summary>
        /// Builds every Content up front, because LoadXml and the other members only update or read
        /// existing objects.
        /// </summary>
        public QuickTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;
            TypeOvercurrent = CurveTypeOvercurrent.IEC_NI;
            IntStep = -1;
            // Phase is built from the text "A" rather than from a numeric format like the settings
            // below.
            Phase = new Content("A", false);
            PickupAct = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            DropAct = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            // Default settings: Is 1.0 in Current format, IsTime 0.1, Iins 6.0 in
            // Current_Differential format, and IinsTime and StartValue 0.1. CalcInomOvercurrent
            // reads Is and IsTime.
            Is = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            IsTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Iins = new Content(GlobalSetting, FormatTypes.Current_Differential, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 6.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            IinsTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            StartValue = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            // The three measured times start from the text "0.0 s" rather than a number and are
            // right-aligned for grid display.
            TimeIn2 = new Content("0.0 s", XRioData, true) { TextAlignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight };
            TimeIn4 = new Content("0.0 s", XRioData, true) { TextAlignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight };
            TimeHighSet = new Content("0.0 s", XRioData, true) { TextAlignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight };
            DevTimeIn2 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            DevTimeIn4 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            DevTimeHighSet = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            // Uses the Time format because CalcInomOvercurrent stores a trip time here.
            InomOC = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
        }
        /// <summary>
        /// Deep-copies each Content through its Clone and the warning list through Utilities.Clone,
        /// but shares XRioData, HardwareData and GlobalSetting with other. other and all its
        /// Content properties must be non-null, or this throws part way through.
        /// </summary>
        public QuickTest(QuickTest other)
        {
            if (ErrorWarnings != null) { ErrorWarnings.Clear(); }
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            XRioData = other.XRioData;
            HardwareData = other.HardwareData;
            GlobalSetting = other.GlobalSetting;
            TypeOvercurrent = other.TypeOvercurrent;
            if(Phase != null) { Phase.Dispose(); }
            Phase = other.Phase.Clone();
            if (PickupAct != null) { PickupAct.Dispose(); }
            PickupAct = other.PickupAct.Clone();
            if (DropAct != null) { DropAct.Dispose(); }
            DropAct = other.DropAct.Clone();
            if (Is != null) { Is.Dispose(); }
            Is = other.Is.Clone();
            if (IsTime != null) { IsTime.Dispose(); }
            IsTime = other.IsTime.Clone();
            if (Iins != null) { Iins.Dispose(); }
            Iins = other.Iins.Clone();
            if (IinsTime != null) { IinsTime.Dispose(); }
            IinsTime = other.IinsTime.Clone();
            if (TimeIn2 != null) { TimeIn2.Dispose(); }
            TimeIn2 = other.TimeIn2.Clone();
            if (TimeIn4 != null) { TimeIn4.Dispose(); }
            TimeIn4 = other.TimeIn4.Clone();
            if (TimeHighSet != null) { TimeHighSet.Dispose(); }
            TimeHighSet = other.TimeHighSet.Clone();
            if (DevTimeIn2 != null) { DevTimeIn2.Dispose(); }
            DevTimeIn2 = other.DevTimeIn2.Clone();
            if (DevTimeIn4 != null) { DevTimeIn4.Dispose(); }
            DevTimeIn4 = other.DevTimeIn4.Clone();
            if (DevTimeHighSet != null) { DevTimeHighSet.Dispose(); }
            DevTimeHighSet = other.DevTimeHighSet.Clone();
            if (InomOC != null) { InomOC.Dispose(); }
            InomOC = other.InomOC.Clone();
            if (StartValue != null) { StartValue.Dispose(); }
            StartValue = other.StartValue.Clone();
        }
        /// <summary>
        /// Empties this object's warnings and those of every Content, so the next GetErrors reports
        /// only warnings raised afterwards. Unlike GetErrors, it skips null members.
        /// </summary>
        public void ClearErrors()
        {
            if (ErrorWarnings != null)
            {
                ErrorWarnings.Clear();
            }
            if (Phase != null) { Phase.ClearErrors(); }
            if (PickupAct != null) { PickupAct.ClearErrors(); }
            if (DropAct != null) { DropAct.ClearErrors(); }
            if (Is != null) { Is.ClearErrors(); }
            if (IsTime != null) { IsTime.ClearErrors(); }
            if (Iins != null) { Iins.ClearErrors(); }
            if (IinsTime != null) { IinsTime.ClearErrors(); }
            if (TimeIn2 != null) { TimeIn2.ClearErrors(); }
            if (TimeIn4 != null) { TimeIn4.ClearErrors(); }
            if (TimeHighSet != null) { TimeHighSet.ClearErrors(); }
            if (DevTimeIn2 != null) { DevTimeIn2.ClearErrors(); }
            if (DevTimeIn4 != null) { DevTimeIn4.ClearErrors(); }
            if (DevTimeHighSet != null) { DevTimeHighSet.ClearErrors(); }
            if (InomOC != null) { InomOC.ClearErrors(); }
            if (StartValue != null) { StartValue.ClearErrors(); }
        }
        /// <summary>
        /// Returns object as ICloneable requires; callers cast the result back to QuickTest.
        /// </summary>
        public object Clone()
        {
            return new QuickTest(this);
        }
        /// <summary>
        /// Disposes the Contents, then empties and drops ErrorWarnings and the shared references.
        /// Any exception is swallowed, so a Content that throws silently stops the rest of the
        /// cleanup. Afterwards ErrorWarnings is null, so GetErrors and any LoadXml warning would
        /// throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                    ErrorWarnings = null;
                }
                if (Phase != null) { Phase.Dispose(); }
                if (PickupAct != null) { PickupAct.Dispose(); }
                if (DropAct != null) { DropAct.Dispose(); }
                if (IsTime != null) { IsTime.Dispose(); }
                if (StartValue != null) { StartValue.Dispose(); }
                if (Is != null) { Is.Dispose(); }
                if (IinsTime != null) { IinsTime.Dispose(); }
                if (TimeIn2 != null) { TimeIn2.Dispose(); }
                if (TimeIn4 != null) { TimeIn4.Dispose(); }
                if (TimeHighSet != null) { TimeHighSet.Dispose(); }
                if (DevTimeIn2 != null) { DevTimeIn2.Dispose(); }
                if (DevTimeIn4 != null) { DevTimeIn4.Dispose(); }
                if (DevTimeHighSet != null) { DevTimeHighSet.Dispose(); }
                if (InomOC != null) { InomOC.Dispose(); }
                // Only the references are cleared; the shared objects are not disposed, since
                // clones made by the copy constructor still hold them.
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
            }
            catch { }

        }

        /// <summary>
        /// Builds a new list, so callers can change it without touching ErrorWarnings. This
        /// object's warnings come first, then each Content's in the fixed order below. It throws if
        /// ErrorWarnings or any Content is null, for example after Dispose.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> ret = new List<ErrorWarning>(ErrorWarnings);
            ret.AddRange(Phase.GetErrors());
            ret.AddRange(PickupAct.GetErrors());
            ret.AddRange(DropAct.GetErrors());
            ret.AddRange(Is.GetErrors());
            ret.AddRange(Iins.GetErrors());
            ret.AddRange(TimeIn2.GetErrors());
            ret.AddRange(TimeIn4.GetErrors());
            ret.AddRange(TimeHighSet.GetErrors());
            ret.AddRange(DevTimeIn2.GetErrors());
            ret.AddRange(DevTimeIn4.GetErrors());
            ret.AddRange(DevTimeHighSet.GetErrors());
            ret.AddRange(InomOC.GetErrors());
            ret.AddRange(IsTime.GetErrors());
            ret.AddRange(IinsTime.GetErrors());
            ret.AddRange(StartValue.GetErrors());
            return ret;
        }
        /// <summary>
        /// Each Content's XML is nested one level inside an element named after the property, which
        /// is the shape LoadXml unwraps with FirstNode. forReport is passed to each Content
        /// unchanged. HardwareData and IntStep are not written.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("QuickTest"));
            xElement.Add(new XElement(XName.Get("Is"), Is.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("IsTime"), IsTime.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("StartValue"), StartValue.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Iins"), Iins.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("IinsTime"), IinsTime.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("TimeIn2"), TimeIn2.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("TimeIn4"), TimeIn4.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("TimeHighSet"), TimeHighSet.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("DevTimeIn2"), DevTimeIn2.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("DevTimeIn4"), DevTimeIn4.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("DevTimeHighSet"), DevTimeHighSet.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("InomOC"), InomOC.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("DropAct"), DropAct.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("PickupAct"), PickupAct.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Phase"), Phase.GetXml(forReport)));
            // XElement stores the enum as its name text, for example IEC_NI, which LoadXml parses
            // back.
            xElement.Add(new XElement(XName.Get("TypeOvercurrent"), TypeOvercurrent));
            return xElement;
        }

        /// <summary>
        /// Loads into the existing Contents rather than replacing them, so the formats set by the
        /// constructor stay. Child order does not matter, and a missing child leaves the current
        /// value. Problems become warnings in ErrorWarnings instead of exceptions.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string fileElement = "QuickTest";
            try
            {
                // The string converts to a name with no namespace, so a root element in any
                // namespace fails this test and is reported as invalid.
                if (xElement.Name == fileElement)
                {
                    // Casting each node to XElement throws if a comment or text node sits among
                    // the children. The catch then records one warning and skips every later
                    // child, keeping the values already loaded.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Phase":
                                // FirstNode is the Content's own element that GetXml nested inside
                                // this wrapper; an empty wrapper passes null to the Content's
                                // LoadXml.
                                Phase.LoadXml((XElement)element.FirstNode);
                                break;
                            case "Is":
                                Is.LoadXml((XElement)element.FirstNode);
                                break;
                            case "IsTime":
                                IsTime.LoadXml((XElement)element.FirstNode);
                                break;
                            case "StartValue":
                                StartValue.LoadXml((XElement)element.FirstNode);
                                break;
                            case "Iins":
                                Iins.LoadXml((XElement)element.FirstNode);
                                break;
                            case "IinsTime":
                                IinsTime.LoadXml((XElement)element.FirstNode);
                                break;
                            case "TimeIn2":
                                TimeIn2.LoadXml((XElement)element.FirstNode);
                                break;
                            case "TimeIn4":
                                TimeIn4.LoadXml((XElement)element.FirstNode);
                                break;
                            case "TimeHighSet":
                                TimeHighSet.LoadXml((XElement)element.FirstNode);
                                break;
                            case "DevTimeIn2":
                                DevTimeIn2.LoadXml((XElement)element.FirstNode);
                                break;
                            case "DevTimeIn4":
                                DevTimeIn4.LoadXml((XElement)element.FirstNode);
                                break;
                            case "DevTimeHighSet":
                                DevTimeHighSet.LoadXml((XElement)element.FirstNode);
                                break;
                            case "InomOC":
                                InomOC.LoadXml((XElement)element.FirstNode);
                                break;
                            case "DropAct":
                                DropAct.LoadXml((XElement)element.FirstNode);
                                break;
                            case "PickupAct":
                                PickupAct.LoadXml((XElement)element.FirstNode);
                                break;
                            case "TypeOvercurrent":
                                // Enum.Parse is case-sensitive and also accepts a numeric string.
                                // An unknown name throws, which ends the loop through the catch
                                // below.
                                TypeOvercurrent = (CurveTypeOvercurrent)Enum.Parse(typeof(CurveTypeOvercurrent), element.Value);
                                break;
                            default:
                                // An unknown child only adds a warning with its path, and loading
                                // goes on with the next child.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", fileElement, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // Reached when the root name differs; nothing is loaded.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", fileElement, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Catches cast, parse and Content failures from above, and also a null xElement,
                // whose Name access throws first. The null checks stop this warning from throwing
                // again.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", fileElement, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Stores IsTime * k / ((Itest / Is)^a - 1) in InomOC, with k and a chosen by curve name.
        /// CurveType is matched case-sensitively against the names below. If Is.Value is 0 and
        /// Itest is positive, the ratio becomes infinite and the result is 0.
        /// </summary>
        public void CalcInomOvercurrent(string CurveType, double Itest, double Ipickup)
        {
            double temp;
            switch (CurveType)
            {
                case "IEC_NI":
                    #region
                    // With Is = 1, IsTime = 0.1 and Itest = 2: 2^0.02 - 1 ≈ 0.01396, so InomOC ≈
                    // 0.014 / 0.01396 ≈ 1.003. Itest equal to Is makes temp 0, and the double
                    // division gives infinity. Itest below Is makes temp negative, so the time is
                    // negative.
                    temp = Math.Pow(Itest / Is.Value, 0.02) - 1;
                    InomOC.Value = 0.14 * IsTime.Value / temp;
                    break;
                    #endregion
                case "IEC_VI":
                    #region
                    temp = Math.Pow(Itest / Is.Value, 1) - 1;
                    // With the same inputs, temp = 1 and InomOC = 13.5 * 0.1 = 1.35.
                    InomOC.Value = 13.5 * IsTime.Value / temp;
                    break;
                    #endregion
                case "IEC_EI":
                    #region
                    temp = Math.Pow(Itest / Is.Value, 2) - 1;
                    // With the same inputs, temp = 2^2 - 1 = 3 and InomOC = 80 * 0.1 / 3 ≈ 2.667.
                    InomOC.Value = 80 * IsTime.Value / temp;
                    break;
                    #endregion
                case "IEC_LTI":
                    #region
                    temp = Math.Pow(Itest / Is.Value, 1) - 1;
                    // Uses the same exponent as IEC_VI but k = 120, so the same inputs give 12.
                    InomOC.Value = 120 * IsTime.Value / temp;
                    break;
                    #endregion
                // Any other curve name leaves InomOC at its previous value.
                default:
                    break;
            }
        }
    }
}
