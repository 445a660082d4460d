/*
 * Keeps a dictionary from variable name to LinkToXRioData, loaded from a LinkToXRioManager
 * element, and hands stored links out to content objects. SetLink looks up a Content by its Tag
 * text and copies the matching link into the content's own LinkToXrioData, so the stored entry is
 * never shared. GetErrors gathers the warnings of this manager and of every stored link.
 * LinkToXRioReport is a plain holder of four strings.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;



namespace QuareLia.DataManager
{
    public class LinkToXRioManager : IDisposable
    {


        public LinkToXRioManager()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Links = new Dictionary<string, LinkToXRioData>();
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        Dictionary<string,LinkToXRioData>  Links { get; set; }

        /// <summary>
        /// Returns a clone so callers cannot alter the stored entry; an unknown key throws
        /// KeyNotFoundException.
        /// </summary>
        public LinkToXRioData GetLinkData( string key)
        {
             return Links[key].Clone();
        }
        /// <summary>
        /// Does nothing when Tag is null or its text is not a stored key. Otherwise the content's
        /// existing link object is updated in place through Copy.
        /// </summary>
        public void SetLink(Content c)
        {
            if(c.Tag != null && Links.Any(e=>e.Key == c.Tag.ToString()))
            {
                c.LinkToXrioData.Copy (GetLinkData(c.Tag.ToString()));
            }
        }

        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();

                this.ErrorWarnings = null;
                // Disposes each stored link before the dictionary is cleared and dropped.
                for (int i = Links.Count - 1; i >= 0; i--)
                {
                    Links.ElementAt(i).Value.Dispose();

                }
                Links?.Clear();
                Links = null;
            }
            catch { }
        }

        #region Converters



        /// <summary>
        /// Expects the root's first child to be a container whose Link children each hold a
        /// Variable, used as the key, and a LinkToXRioData element; other names inside a Link are
        /// ignored without a warning. A Link without a Variable is stored under the empty key.
        /// Entries are added to those already held, so a key that repeats, within this document or
        /// from an earlier load, makes Add throw. The catch then adds one warning, and the links
        /// after it are not loaded.
        /// </summary>
        public void LoadXml(XElement xElement)
        {

            string node = "LinkToXRioManager";

            try
            {
                if (xElement.Name == node)
                {

                    var links = ((XElement)xElement.FirstNode).Elements("Link").ToList();
                    for (int i = 0; i < links.Count; i++)
                    {

                        XElement element = (XElement)links[i].FirstNode;
                        var key = "";
                        var value = new  LinkToXRioData();
                        while (element != null)
                        {

                            switch (element.Name.LocalName)
                            {
                                case "Variable":
                                    {
                                        key = element.Value;
                                        break;
                                    }
                                case "LinkToXRioData":
                                    {
                                        value.LoadXml(element);
                                        break;
                                    }

                            }
                            element = (XElement)element.NextNode;
                        }
                        Links.Add(key, value);
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", node, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", node, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion


        #region Error Warning Manager 

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            var x = Links.ToList();
            for (int i = 0; i < x.Count; i++)
            {
                x[i].Value.ClearErrors();
            }

        }

        /// <summary>
        /// Starts with this manager's warnings and appends each link's warnings in dictionary
        /// enumeration order.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(this.ErrorWarnings);
            var x = Links.ToList();
            for (int i = 0; i < x.Count; i++)
            {
                errorWarnings.AddRange(x[i].Value.GetErrors());
            }
            return errorWarnings;
        }


        #endregion


    }


    /// <summary>
    /// Holds one report row as four strings set by the constructor; Dispose releases nothing.
    /// </summary>
    public class LinkToXRioReport : IDisposable
    {
        public LinkToXRioReport(string item, string path, string value, string status)
        {
               this.LinkedItem = item;
               this.LinkPath = path;
               this.Value = value;
               this.Status = status;
        }
         
         
        ~LinkToXRioReport()
        {
        }

        public string LinkedItem { get; set; }
        public string LinkPath { get; set; }
        public string Value { get; set; }
        public string Status { get; set; }

        public void Dispose()
        {
        }

    }
}
