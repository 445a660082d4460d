using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SynchronizerReport
{
    /// <summary>
    /// Sinchronizatoriaus tyrimo reporto parametrų masyvas.
    /// </summary>
    public class AMProSynchronizerReportDefenitionData : ReportDefenitionData, IDisposable
    {
        /// <summary>
        /// Sinchronizatoriaus tyrimo reporto parametrų masyvas.
        /// </summary>
        public AMProSynchronizerReportDefenitionData(string title = "") : base(title)
        {
            // This class keeps its own warning list through the overridden property, and Abstract
            // must exist before any other call.
            ErrorWarnings = new List<ErrorWarning>();
            Abstract = new AbstractClass();
        }

        /// <summary>
        /// Sinchronizatoriaus tyrimo reporto parametrų masyvas
        /// </summary>
        /// <param name="other">Objektas, kurio kopija kuriama</param>
        public AMProSynchronizerReportDefenitionData(AMProSynchronizerReportDefenitionData other) : base(other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // Abstract is cloned so the copy's notes settings are independent of the source.
            Abstract = other.Abstract.Clone();
        }

        /// <summary>
        /// Destruktorius
        /// </summary>
        ~AMProSynchronizerReportDefenitionData()
        {

        }

        /// <summary>
        /// XML dokumento žymė
        /// </summary>
        public string TagName { get { return "DorvaVioSynchronizerClass"; } }

        /// <summary>
        /// Klaidos ir įspėjančios žinutės
        /// </summary>
        public override List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Užrašų nustatymų būsenos masyvas
        /// </summary>
        public AbstractClass Abstract { get; set; }

        /// <summary>
        /// Žymėjimas
        /// </summary>
        public bool _checked
        {
            get
            {
                // Only Abstract decides this; the state held by the base class is not included.
                // Read-only, so it cannot be used to tick the whole group.
                return Abstract._checked;
            }
        }

        /// <summary>
        /// Sukuria objekto kopiją
        /// </summary>
        /// <returns>Objekto kopija</returns>
        public override object Clone()
        {
            return new AMProSynchronizerReportDefenitionData(this);
        }

        /// <summary>
        /// Sukuria XML dokumentą
        /// </summary>
        /// <param name="forReport">jei XML dokumentas reikalingas ataskaitai</param>
        /// <returns>XML dokumento element elementas</returns>
        public override XElement GetXml(bool forReport = false)
        {
            // The root tag is a fixed string that does not match the class name; saved files
            // depend on it.
            XElement xElement = new XElement(XName.Get(TagName));
            //---------
            xElement.Add(base.GetXml(false));
            // The base data is always the first child, which LoadXml relies on; Abstract is
            // written with forReport false whatever was passed in.
            xElement.Add(new XElement(XName.Get(nameof(Abstract)), Abstract.GetXml(false)));
            //---------
            return xElement;
        }

        /// <summary>
        /// Nuskaito parametrus iš XML elemento
        /// </summary>
        /// <param name="xElement">XElement changesXML elementas, kuriame parametrai</param>
        public override void LoadXml(XElement xElement)
        {
            try
            {
                // A null or wrong root adds one warning and leaves the data unchanged.
                if (xElement?.Name == XName.Get(TagName))
                {
                    XNode xNode = xElement.FirstNode;
                    // The first child is handed to the base by position, not by name, so the base
                    // element must stay first in GetXml.
                    base.LoadXml(xNode as XElement);
                    // An empty root makes xNode null here, which throws and ends up in the catch.
                    xNode = xNode.NextNode;
                    while (xNode != null)
                    {
                        switch (((XElement)xNode).Name.LocalName)
                        {
                            // Reads the nested root inside the Abstract wrapper.
                            case nameof(Abstract): Abstract.LoadXml(((XElement)xNode).FirstNode as XElement); break;
                            // Unlike the transducer classes, this warning names the child's tag
                            // rather than the parent's.
                            default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, ((XElement)xNode).Name.LocalName, Utilities.GetPath((XElement)xNode, "/", false), ErrorWarningTypes.Warning)); break;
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
                // Exceptions are swallowed and turned into one warning.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Išvalo klaidų ir įspėjimų sąrašą
        /// </summary>
        public override void ClearErrors()
        {
            ErrorWarnings.Clear();
            // Clears only this object's list and Abstract's; the base class list is not touched
            // here.
            Abstract.ClearErrors();
        }

        /// <summary>
        /// Pateikia klaidų ir įspėjimų sąrašą
        /// </summary>
        /// <returns>Klaidų ir įspėjimų sąrašas</returns>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            // Own warnings come first, then those of Abstract; warnings kept by the base class are
            // not included.
            result.AddRange(Abstract.GetErrors());
            return result;
        }

        public override void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Abstract?.Dispose();
                // The base part is not cleaned up here; after this, calls that use Abstract throw.
                Abstract = null;
            }
            catch { }
        }
    }
}
