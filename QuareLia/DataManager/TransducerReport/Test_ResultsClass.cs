using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.TransducerReport
{
    /// <summary>
    /// Testo rezultatų masyvas.
    /// </summary>
    public class Test_ResultsClass : IDisposable
    {
        /// <summary>
        /// Testo rezultatų masyvas.
        /// </summary>
        public Test_ResultsClass()
        {
            // The nested Shot_Test group is created here because later calls use it without a null
            // check.
            ErrorWarnings = new List<ErrorWarning>();
            Shot_Test = new Shot_TestClass();
        }

        /// <summary>
        /// Testo rezultatų masyvas.
        /// </summary>
        /// <param name="other">Objektas, kurio kopija kuriama</param>
        public Test_ResultsClass(Test_ResultsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // Shot_Test is deep cloned, so changing its flags in the copy does not affect the
            // source.
            Shot_Test = other.Shot_Test.Clone();
            DC_Power_Graph = other.DC_Power_Graph;
        }

        /// <summary>
        /// Destruktorius
        /// </summary>
        ~Test_ResultsClass()
        {

        }

        /// <summary>
        /// XML dokumento žymė
        /// </summary>
        public string TagName { get { return "Test_ResultsClass"; } }

        /// <summary>
        /// Klaidos ir įspėjančios žinutės
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Testo būsenos (lentelė, signalas, impedanso plokštuma) nustatymų būsena
        /// </summary>
        public Shot_TestClass Shot_Test { get; set; }

        /// <summary>
        /// Rodyti nuolatinės srovės matavimo grafiką
        /// </summary>
        public bool DC_Power_Graph { get; set; }

        /// <summary>
        /// Ženklinimas
        /// </summary>
        public bool _checked
        {
            get
            {
                // Ticked when any shot view or the DC graph is ticked.
                return Shot_Test._checked || DC_Power_Graph;
            }
            internal set
            {
                // Ticking the whole group cascades into all three Shot_Test flags as well as
                // DC_Power_Graph.
                Shot_Test._checked = DC_Power_Graph = value;
            }
        }

        /// <summary>
        /// Sukuria objekto kopiją
        /// </summary>
        /// <returns>Objekto kopija</returns>
        public Test_ResultsClass Clone()
        {
            return new Test_ResultsClass(this);
        }

        /// <summary>
        /// Sukuria XML dokumentą
        /// </summary>
        /// <param name="forReport">ar tam ataskaitai?</param>
        /// <returns>XML dokumento element elementas</returns>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            //---------
            xElement.Add(new XElement(XName.Get(nameof(Shot_Test)), Shot_Test.GetXml(forReport)));
            // Stored as "true" or "false" so it reads back with bool.Parse.
            xElement.Add(new XElement(XName.Get(nameof(DC_Power_Graph)), DC_Power_Graph));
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
                // A wrong or null root adds a single warning and changes nothing.
                if (xElement?.Name == XName.Get(TagName))
                {
                    XNode xNode = xElement.FirstNode;
                    while (xNode != null)
                    {
                        switch (((XElement)xNode).Name.LocalName)
                        {
                            // The nested root is read from the first child of the wrapper; a
                            // wrapper with no element inside passes null, which Shot_Test records
                            // as a warning of its own.
                            case nameof(Shot_Test): Shot_Test.LoadXml(((XElement)xNode).FirstNode as XElement); break;
                            case nameof(DC_Power_Graph): DC_Power_Graph = bool.Parse(((XElement)xNode).Value); break;
                            // Unknown children are reported and skipped.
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
                // Any exception, including a bad bool value, becomes one warning here.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Išvalo klaidų ir įspėjimų sąrašą
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            // Also clears the nested group's warnings so GetErrors comes back empty.
            Shot_Test.ClearErrors();
        }

        /// <summary>
        /// Pateikia klaidų ir įspėjimų sąrašą
        /// </summary>
        /// <returns>Klaidų ir įspėjimų sąrašas</returns>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            // The nested group's warnings follow this object's own warnings.
            result.AddRange(Shot_Test.GetErrors());
            return result;
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Shot_Test?.Dispose();
                // After this, _checked, LoadXml and the other members throw on the null Shot_Test.
                Shot_Test = null;
            }
            catch { }
        }
    }
}
