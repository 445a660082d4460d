using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.TransducerReport
{
    /// <summary>
    /// Testo eigos (paskutinio, visų) ir grafikų būsenos masyvas.
    /// </summary>
    public class Shot_TestClass : IDisposable
    {
        /// <summary>
        /// Testo eigos (paskutinio, visų) ir grafikų būsenos masyvas.
        /// </summary>
        public Shot_TestClass()
        {
            // All three view flags start false.
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Testo eigos (paskutinio, visų) ir grafikų būsenos masyvas.
        /// </summary>
        /// <param name="other">Objektas, kurio kopija kuriama</param>
        public Shot_TestClass(Shot_TestClass other)
        {
            // A separate warning list is made for the copy.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Table = other.Table;
            Signal_view = other.Signal_view;
            Impedance_Plane = other.Impedance_Plane;
        }

        /// <summary>
        /// Destruktorius
        /// </summary>
        ~Shot_TestClass()
        {

        }

        /// <summary>
        /// XML dokumento žymė
        /// </summary>
        public string TagName { get { return "Shot_TestClass"; } }

        /// <summary>
        /// Klaidos ir įspėjančios žinutės
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Rodyti matavimų lentelę
        /// </summary>
        public bool Table { get; set; }

        /// <summary>
        /// Rodyti signalo vaizdą
        /// </summary>
        public bool Signal_view { get; set; }

        /// <summary>
        /// Rodyti impedanso plokštumą
        /// </summary>
        public bool Impedance_Plane { get; set; }

        /// <summary>
        /// Ženklinimas
        /// </summary>
        public bool _checked
        {
            get
            {
                // True when at least one of Table, Signal_view or Impedance_Plane is true.
                return Table || Signal_view || Impedance_Plane;
            }
            internal set
            {
                // Applies one value to all three views; any new view must be added here and to the
                // getter.
                Impedance_Plane = Signal_view = Table = value;
            }
        }

        /// <summary>
        /// Sukuria objekto kopiją
        /// </summary>
        /// <returns>Objekto kopija</returns>
        public Shot_TestClass Clone()
        {
            return new Shot_TestClass(this);
        }

        /// <summary>
        /// Sukuria XML dokumentą
        /// </summary>
        /// <param name="forReport">ar tam ataskaitai?</param>
        /// <returns>XML dokumento element elementas</returns>
        public XElement GetXml(bool forReport = false)
        {
            // The root name must match TagName for LoadXml to accept it.
            XElement xElement = new XElement(XName.Get(TagName));
            //---------
            xElement.Add(new XElement(XName.Get(nameof(Table)), Table));
            xElement.Add(new XElement(XName.Get(nameof(Signal_view)), Signal_view));
            xElement.Add(new XElement(XName.Get(nameof(Impedance_Plane)), Impedance_Plane));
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
                // A null or foreign root leaves the flags unchanged and adds one warning.
                if (xElement?.Name == XName.Get(TagName))
                {
                    XNode xNode = xElement.FirstNode;
                    while (xNode != null)
                    {
                        // Matching is by local name, so the order of the children is free.
                        switch (((XElement)xNode).Name.LocalName)
                        {
                            case nameof(Table): Table = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Signal_view): Signal_view = bool.Parse(((XElement)xNode).Value); break;
                            case nameof(Impedance_Plane): Impedance_Plane = bool.Parse(((XElement)xNode).Value); break;
                            // Unknown tags produce a warning and are skipped.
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
                // Flags read before a failure keep their newly loaded values.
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
            // A copy is returned each time.
            return result;
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                // Any use after Dispose, apart from Dispose itself, throws.
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
