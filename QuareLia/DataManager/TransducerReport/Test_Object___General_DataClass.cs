using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.TransducerReport
{
    /// <summary>
    /// Įrenginio ir įrašyklės testavimo objektų nustatymų ir bendrų nustatymų masyvas.
    /// </summary>
    public class Test_Object___General_DataClass : IDisposable
    {
        /// <summary>
        /// Įrenginio ir įrašyklės testavimo objektų nustatymų ir bendrų nustatymų masyvas.
        /// </summary>
        public Test_Object___General_DataClass()
        {
            // Starts with an empty warning list; the flags start false, so no section is selected
            // until one is ticked or loaded.
            ErrorWarnings = new List<ErrorWarning>();
            // The nested group must exist before LoadXml, _checked, ClearErrors or GetErrors run,
            // as each of them dereferences it without a null check.
            Device_Settings = new Device_SettingsClass();
        }

        /// <summary>
        /// Įrenginio ir įrašyklės testavimo objektų nustatymų ir bendrų nustatymų masyvas.
        /// </summary>
        /// <param name="other">Objektas, kurio kopija kuriama</param>
        public Test_Object___General_DataClass(Test_Object___General_DataClass other)
        {
            // The copy gets its own warning list, so later load warnings on either object do not
            // show up in the other.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // The nested group is cloned rather than shared, so ticking a box in the copy leaves
            // the source unchanged.
            Device_Settings = other.Device_Settings.Clone();
            Other_RIO_Functions = other.Other_RIO_Functions;
        }

        /// <summary>
        /// Destruktorius
        /// </summary>
        ~Test_Object___General_DataClass()
        {

        }

        /// <summary>
        /// XML dokumento žymė
        /// </summary>
        public string TagName { get { return "Test_Object___General_DataClass"; } }

        /// <summary>
        /// Klaidos ir įspėjančios žinutės
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Įrenginio parametrų nustatymų būsena
        /// </summary>
        public Device_SettingsClass Device_Settings { get; set; }

        /// <summary>
        /// Kiti RIO funkcionalumai
        /// </summary>
        public bool Other_RIO_Functions { get; set; }

        /// <summary>
        /// Ženklinimas
        /// </summary>
        public bool _checked
        {
            get
            {
                // The group counts as ticked when any single section below it is ticked, not only
                // when all of them are.
                return Device_Settings._checked || Other_RIO_Functions;
            }
            internal set
            {
                // Ticking or unticking the whole group overwrites every flag below it, including
                // those in Device_Settings.
                Device_Settings._checked = Other_RIO_Functions = value;
            }
        }

        /// <summary>
        /// Sukuria objekto kopiją
        /// </summary>
        /// <returns>Objekto kopija</returns>
        public Test_Object___General_DataClass Clone()
        {
            return new Test_Object___General_DataClass(this);
        }

        /// <summary>
        /// Sukuria XML dokumentą
        /// </summary>
        /// <param name="forReport">ar tam ataskaitai?</param>
        /// <returns>XML dokumento element elementas</returns>
        public XElement GetXml(bool forReport = false)
        {
            // The root tag must match TagName, because LoadXml rejects any other element name with
            // an "Invalid element" warning.
            XElement xElement = new XElement(XName.Get(TagName));
            //---------
            xElement.Add(new XElement(XName.Get(nameof(Device_Settings)), Device_Settings.GetXml(forReport)));
            // A bool is written as "true" or "false", which is the form bool.Parse accepts on
            // load.
            xElement.Add(new XElement(XName.Get(nameof(Other_RIO_Functions)), Other_RIO_Functions));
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
                // A null element or a foreign root name adds one warning and leaves every current
                // value unchanged.
                if (xElement?.Name == XName.Get(TagName))
                {
                    XNode xNode = xElement.FirstNode;
                    while (xNode != null)
                    {
                        // Each child is cast to XElement, so a text or comment node between the
                        // children throws and ends the loop in the catch below.
                        switch (((XElement)xNode).Name.LocalName)
                        {
                            // The wrapper holds the nested root as its first child, matching the
                            // two levels written by GetXml.
                            case nameof(Device_Settings): Device_Settings.LoadXml(((XElement)xNode).FirstNode as XElement); break;
                            // A value that is not "true" or "false" throws; sections read before
                            // it keep their loaded values and the rest keep their old ones.
                            case nameof(Other_RIO_Functions): Other_RIO_Functions = bool.Parse(((XElement)xNode).Value); break;
                            // Unknown children are reported and skipped, so a file with extra tags
                            // still loads the known sections.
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
                // Any parse or cast failure is reduced to a single warning; the exception is not
                // rethrown to the caller.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Išvalo klaidų ir įspėjimų sąrašą
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            // Clears the nested group as well, so GetErrors returns nothing afterwards.
            Device_Settings.ClearErrors();
        }

        /// <summary>
        /// Pateikia klaidų ir įspėjimų sąrašą
        /// </summary>
        /// <returns>Klaidų ir įspėjimų sąrašas</returns>
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so adding to or clearing the result does not change the stored
            // warnings.
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            // The own warnings come first, followed by those of the nested group.
            result.AddRange(Device_Settings.GetErrors());
            return result;
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Device_Settings?.Dispose();
                // After Dispose the object holds null references, and any further call other than
                // Dispose throws.
                Device_Settings = null;
            }
            catch { }
        }
    }
}
