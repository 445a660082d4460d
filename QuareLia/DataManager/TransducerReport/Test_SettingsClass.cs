using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.TransducerReport
{
    /// <summary>
    /// Testo laikų nustatymų masyvas.
    /// </summary>
    public class Test_SettingsClass : IDisposable
    {
        /// <summary>
        /// Testo laikų nustatymų masyvas.
        /// </summary>
        public Test_SettingsClass()
        {
            // Times starts false, so timing settings are left out until ticked.
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Testo laikų nustatymų masyvas.
        /// </summary>
        /// <param name="other">Objektas, kurio kopija kuriama</param>
        public Test_SettingsClass(Test_SettingsClass other)
        {
            // The warning list is cloned so load warnings stay separate between copies.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Times = other.Times;
        }

        /// <summary>
        /// Destruktorius
        /// </summary>
        ~Test_SettingsClass()
        {

        }

        /// <summary>
        /// XML dokumento žymė
        /// </summary>
        public string TagName { get { return "Test_SettingsClass"; } }

        /// <summary>
        /// Klaidos ir įspėjančios žinutės
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Rodyti įrašyklės laikų nustatymus
        /// </summary>
        public bool Times { get; set; }

        /// <summary>
        /// Ženklinimas
        /// </summary>
        public bool _checked
        {
            get
            {
                // With a single flag, the group state and Times are always equal.
                return Times;
            }
            internal set
            {
                // Setting the group state is the same as setting Times.
                Times = value;
            }
        }

        /// <summary>
        /// Sukuria objekto kopiją
        /// </summary>
        /// <returns>Objekto kopija</returns>
        public Test_SettingsClass Clone()
        {
            return new Test_SettingsClass(this);
        }

        /// <summary>
        /// Sukuria XML dokumentą
        /// </summary>
        /// <param name="forReport">ar tam ataskaitai?</param>
        /// <returns>XML dokumento element elementas</returns>
        public XElement GetXml(bool forReport = false)
        {
            // LoadXml accepts only an element with this exact root name.
            XElement xElement = new XElement(XName.Get(TagName));
            //---------
            xElement.Add(new XElement(XName.Get(nameof(Times)), Times));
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
                // A null or foreign element leaves Times unchanged and adds a warning.
                if (xElement?.Name == XName.Get(TagName))
                {
                    XNode xNode = xElement.FirstNode;
                    while (xNode != null)
                    {
                        // A non-element child makes the cast throw, which ends loading in the
                        // catch.
                        switch (((XElement)xNode).Name.LocalName)
                        {
                            // A Times tag with invalid text throws and leaves the old value in
                            // place.
                            case nameof(Times): Times = bool.Parse(((XElement)xNode).Value); break;
                            // Unknown tags are recorded as warnings and skipped.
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
                // Exceptions are swallowed; failures show up only through GetErrors.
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
            // A copy is returned so callers cannot change the stored list.
            return result;
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                // Calls after Dispose other than Dispose throw.
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
