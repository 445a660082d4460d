using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.TransducerReport
{
    /// <summary>
    /// Aparatūros konfigūracijos rodymo nustatymų masyvas.
    /// </summary>
    public class Hardware_ConfigurationClass : IDisposable
    {
        /// <summary>
        /// Aparatūros konfigūracijos rodymo nustatymų masyvas.
        /// </summary>
        public Hardware_ConfigurationClass()
        {
            // All six hardware flags start false.
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Aparatūros konfigūracijos rodymo nustatymų masyvas.
        /// </summary>
        /// <param name="other">Objektas, kurio kopija kuriama</param>
        public Hardware_ConfigurationClass(Hardware_ConfigurationClass other)
        {
            // Each copy gets its own warning list, so warnings are not shared between copies.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_Equipment = other.Test_Equipment;
            Hardware_Check = other.Hardware_Check;
            Analog_Outputs = other.Analog_Outputs;
            Binary_Analog_Inputs = other.Binary_Analog_Inputs;
            Binary_Outputs = other.Binary_Outputs;
            Analog_DC_Input = other.Analog_DC_Input;
        }

        /// <summary>
        /// Destruktorius
        /// </summary>
        ~Hardware_ConfigurationClass()
        {

        }

        /// <summary>
        /// XML dokumento žymė
        /// </summary>
        public string TagName { get { return "Hardware_ConfigurationClass"; } }

        /// <summary>
        /// Klaidos ir įspėjančios žinutės
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Rodyti matavimo prietaisą
        /// </summary>
        public bool Test_Equipment { get; set; }

        /// <summary>
        /// Rodyti aparatūros tikrinimo būseną
        /// </summary>
        public bool Hardware_Check { get; set; }

        /// <summary>
        /// Rodyti analoginius išvedimus
        /// </summary>
        public bool Analog_Outputs { get; set; }

        /// <summary>
        /// Rodyti binarinius analoginius įvedimus
        /// </summary>
        public bool Binary_Analog_Inputs { get; set; }

        /// <summary>
        /// Rodyti binarinius išvedimus
        /// </summary>
        public bool Binary_Outputs { get; set; }

        /// <summary>
        /// Rodyti analoginį nuolatinės srovės įvedimą
        /// </summary>
        public bool Analog_DC_Input { get; set; }

        /// <summary>
        /// Ženklinimas
        /// </summary>
        public bool _checked
        {
            get
            {
                // The group shows as ticked when any one of the six hardware sections is ticked.
                return Test_Equipment || Hardware_Check || Analog_Outputs || Binary_Analog_Inputs || Binary_Outputs || Analog_DC_Input;
            }
            internal set
            {
                // Sets all six flags to one value; a flag added to the class must be added both
                // here and to the getter.
                Analog_DC_Input = Binary_Outputs = Binary_Analog_Inputs = Analog_Outputs = Hardware_Check = Test_Equipment = value;
            }
        }

        /// <summary>
        /// Sukuria objekto kopiją
        /// </summary>
        /// <returns>Objekto kopija</returns>
        public Hardware_ConfigurationClass Clone()
        {
            return new Hardware_ConfigurationClass(this);
        }

        /// <summary>
        /// Sukuria XML dokumentą
        /// </summary>
        /// <param name="forReport">ar tam ataskaitai?</param>
        /// <returns>XML dokumento element elementas</returns>
        public XElement GetXml(bool forReport = false)
        {
            // The root name must equal TagName for LoadXml to accept it.
            XElement xElement = new XElement(XName.Get(TagName));
            //---------
            xElement.Add(new XElement(XName.Get(nameof(Test_Equipment)), Test_Equipment));
            xElement.Add(new XElement(XName.Get(nameof(Hardware_Check)), Hardware_Check));
            xElement.Add(new XElement(XName.Get(nameof(Analog_Outputs)), Analog_Outputs));
            xElement.Add(new XElement(XName.Get(nameof(Binary_Analog_Inputs)), Binary_Analog_Inputs));
            xElement.Add(new XElement(XName.Get(nameof(Binary_Outputs)), Binary_Outputs));
            // Every flag written here needs a matching case in LoadXml to round-trip.
            xElement.Add(new XElement(XName.Get(nameof(Analog_DC_Input)), Analog_DC_Input));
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
                // A null or wrongly named element adds one warning and changes nothing.
                if (xElement?.Name == XName.Get(TagName))
                {
                    XNode xNode = xElement.FirstNode;
                    while (xNode != null)
                    {
                        // Children are matched by name, so their order in the file does not
                        // matter; a repeated tag keeps the last value read.
                        switch (((XElement)xNode).Name.LocalName)
                        {
                            // bool.Parse accepts only "true" or "false" in any letter case; any
                            // other text jumps to the catch.
                            case nameof(Test_Equipment): Test_Equipment = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Hardware_Check): Hardware_Check = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Analog_Outputs): Analog_Outputs = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Binary_Analog_Inputs): Binary_Analog_Inputs = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Binary_Outputs): Binary_Outputs = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Analog_DC_Input): Analog_DC_Input = bool.Parse(((XElement)xNode).Value); break;
                            // Unrecognized children produce a warning but do not stop the loop.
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
                // After a failure, flags parsed earlier keep their new values and later ones keep
                // their old values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Išvalo klaidų ir įspėjimų sąrašą
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Pateikia klaidų ir įspėjimų sąrašą
        /// </summary>
        /// <returns>Klaidų ir įspėjimų sąrašas</returns>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            // A fresh list is returned each time.
            return result;
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                // Any use after Dispose throws on the null list.
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
