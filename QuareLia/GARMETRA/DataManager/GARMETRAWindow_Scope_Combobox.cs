/*
 * Holds a list of strings and writes it to XML, and reads it back, as a
 * GARMETRAWindow_Scope_Combobox root with an Items child that holds one item element per string.
 * Problems found while loading are added to ErrorWarnings instead of being thrown. Clone copies
 * both lists through Utilities.Clone.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using QuareLia.DataManager;
using QuareLia.Interfaces;

namespace QuareLia.GARMETRA.DataManager
{
    public class GARMETRAWindow_Scope_Combobox : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public GARMETRAWindow_Scope_Combobox()
        {
            Items = new List<string>();

            ErrorWarnings = new List<ErrorWarning>();
        }

        public GARMETRAWindow_Scope_Combobox(GARMETRAWindow_Scope_Combobox other)
        {
            Items = Utilities.Clone(other.Items);
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        public List<string> Items { get; set; }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public object Clone()
        {
            return new GARMETRAWindow_Scope_Combobox(this);
        }

        public void Dispose()
        {
            Items.Clear();
            Items = null;

            ErrorWarnings.Clear();
            ErrorWarnings = null;
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Items A and B come out as an Items element holding two item elements with the texts A
        /// and B, in list order.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var root = new XElement(XName.Get("GARMETRAWindow_Scope_Combobox"));

            var items = new XElement(XName.Get("Items"));
            for (int i = 0; i < Items.Count; i++)
            {
                items.Add(new XElement(XName.Get("item"), Items[i]));
            }

            root.Add(items);
            return root;
        }

        public void LoadXml(XElement xElement)
        {
            var readedXmlElement = "GARMETRAWindow_Scope_Combobox";
            try
            {
                if (xElement.Name.LocalName == readedXmlElement)
                {
                    // The first child is taken as the items list whatever its name is; if it is
                    // text or a comment, the cast throws and the catch records a warning. Items is
                    // cleared only once the root name matches, so a wrong root leaves the old
                    // items in place.
                    var items = (XElement)xElement.FirstNode;
                    Items.Clear();
                    if (items != null)
                    {
                        foreach (var item in items.Nodes())
                        {
                            // Each child's text is added in order; a child that is not an element
                            // makes this throw, which keeps the items read so far and adds one
                            // warning.
                            Items.Add((item as XElement).Value.ToString());
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element",
                        readedXmlElement, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element",
                        readedXmlElement, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
    }
}
