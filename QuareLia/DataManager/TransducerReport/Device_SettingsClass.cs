using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.TransducerReport
{
    /// <summary>
    /// Įrenginio parametrų nustatymų masyvas.
    /// </summary>
    public class Device_SettingsClass : IDisposable
    {
        /// <summary>
        /// Įrenginio parametrų nustatymų masyvas.
        /// </summary>
        public Device_SettingsClass()
        {
            // The seven display flags start false, so an object built here leaves every device
            // section out of the report.
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Įrenginio parametrų nustatymų masyvas.
        /// </summary>
        /// <param name="other">Objektas, kurio kopija kuriama</param>
        public Device_SettingsClass(Device_SettingsClass other)
        {
            // The warning list is cloned rather than shared, so warnings added to the copy on load
            // stay separate from the source.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Substation_Bay = other.Substation_Bay;
            Device = other.Device;
            Nominal_Value = other.Nominal_Value;
            Residual_Voltage_Current_Factors = other.Residual_Voltage_Current_Factors;
            Limits = other.Limits;
            Debounce_Deglitch_Filters = other.Debounce_Deglitch_Filters;
            Overload_Detection = other.Overload_Detection;
        }

        /// <summary>
        /// Destruktorius
        /// </summary>
        ~Device_SettingsClass()
        {

        }

        /// <summary>
        /// XML dokumento žymė
        /// </summary>
        public string TagName { get { return "Device_SettingsClass"; } }

        /// <summary>
        /// Klaidos ir įspėjančios žinutės
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Rodyti pastotės, laukelio informaciją
        /// </summary>
        public bool Substation_Bay { get; set; }

        /// <summary>
        /// Rodyti įrenginio informaciją
        /// </summary>
        public bool Device { get; set; }

        /// <summary>
        /// Rodyti įrašyklės nominalių parametrų nustatymus
        /// </summary>
        public bool Nominal_Value { get; set; }

        /// <summary>
        /// Rodyti įrašyklės įtampos, srovės, nulinė įtampos, nulinė srovės keitimo koeficientus
        /// </summary>
        public bool Residual_Voltage_Current_Factors { get; set; }

        /// <summary>
        /// Rodyti įrašyklės įtampos, srovės, dažnio ir aktyviosios, reaktyviosios ir pilnos galių ribas
        /// </summary>
        public bool Limits { get; set; }

        /// <summary>
        /// Rodyti įrašyklės isdominių įvedų drebėjimo užlaikos nustatymus
        /// </summary>
        public bool Debounce_Deglitch_Filters { get; set; }

        /// <summary>
        /// Rodyti įrašyklės perkrovų nustatymų slenksčius
        /// </summary>
        public bool Overload_Detection { get; set; }

        /// <summary>
        /// Ženklinimas
        /// </summary>
        public bool _checked
        {
            get
            {
                // True when at least one of the seven sections is ticked; false only when all
                // seven are unticked.
                return Substation_Bay || Device || Nominal_Value || Residual_Voltage_Current_Factors || Limits || Debounce_Deglitch_Filters || Overload_Detection;
            }
            internal set
            {
                // The chained assignment applies one value to all seven flags; a new flag must
                // also be added here and to the getter.
                Overload_Detection = Debounce_Deglitch_Filters = Limits = Residual_Voltage_Current_Factors = Nominal_Value = Device = Substation_Bay = value;
            }
        }

        /// <summary>
        /// Sukuria objekto kopiją
        /// </summary>
        /// <returns>Objekto kopija</returns>
        public Device_SettingsClass Clone()
        {
            return new Device_SettingsClass(this);
        }

        /// <summary>
        /// Sukuria XML dokumentą
        /// </summary>
        /// <param name="forReport">ar tam ataskaitai?</param>
        /// <returns>XML dokumento element elementas</returns>
        public XElement GetXml(bool forReport = false)
        {
            // The element order written here is not required on load, because LoadXml matches
            // children by name.
            XElement xElement = new XElement(XName.Get(TagName));
            //---------
            xElement.Add(new XElement(XName.Get(nameof(Substation_Bay)), Substation_Bay));
            xElement.Add(new XElement(XName.Get(nameof(Device)), Device));
            xElement.Add(new XElement(XName.Get(nameof(Nominal_Value)), Nominal_Value));
            xElement.Add(new XElement(XName.Get(nameof(Residual_Voltage_Current_Factors)), Residual_Voltage_Current_Factors));
            xElement.Add(new XElement(XName.Get(nameof(Limits)), Limits));
            xElement.Add(new XElement(XName.Get(nameof(Debounce_Deglitch_Filters)), Debounce_Deglitch_Filters));
            // Each new flag needs a matching line here, a case in LoadXml and a line in the copy
            // constructor, or it will not save or copy.
            xElement.Add(new XElement(XName.Get(nameof(Overload_Detection)), Overload_Detection));
            //---------
            return xElement;
        }

        /// <summary>
        /// Nuskaito parametrus iš XML elemento
        /// </summary>
        /// <param name="xElement">XElement changesXML elementas, kuriame parametrai</param>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A wrong or null root leaves the flags untouched and records one warning.
                if (xElement?.Name == XName.Get(TagName))
                {
                    XNode xNode = xElement.FirstNode;
                    while (xNode != null)
                    {
                        // A non-element child node makes this cast throw, which the catch turns
                        // into an "Invalid element" warning.
                        switch (((XElement)xNode).Name.LocalName)
                        {
                            // A missing child leaves its flag at its current value, so an older
                            // file with fewer tags still loads.
                            case nameof(Substation_Bay): Substation_Bay = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Device): Device = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Nominal_Value): Nominal_Value = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Residual_Voltage_Current_Factors): Residual_Voltage_Current_Factors = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Limits): Limits = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Debounce_Deglitch_Filters): Debounce_Deglitch_Filters = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Overload_Detection): Overload_Detection = bool.Parse(((XElement)xNode).Value); break;
                            // An unknown tag is reported with the parent name and the child's
                            // path, then loading carries on.
                            default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement.Name.LocalName, Utilities.GetPath((XElement)xNode, "/", false), ErrorWarningTypes.Warning)); break;
                        }
                        xNode = xNode.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // The exception is swallowed, so the caller must check GetErrors to find out that
                // the load failed part way.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Išvalo klaidų ir įspėjimų sąrašą
        /// </summary>
        public void ClearErrors()
        {
            // Only this object's own list is cleared; the class holds no nested groups.
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Pateikia klaidų ir įspėjimų sąrašą
        /// </summary>
        /// <returns>Klaidų ir įspėjimų sąrašas</returns>
        public List<ErrorWarning> GetErrors()
        {
            // A copy is returned, so callers can merge it into a parent list without changing this
            // one.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                // The object cannot be used after this, as later calls dereference the null list.
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
