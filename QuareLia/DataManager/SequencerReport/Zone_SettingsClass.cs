/*
 * Holds two boolean selections and converts them to and from an XML element named by TagName.
 * Test_ObjectClass creates one instance and nests its GetXml output inside a Zone_Settings
 * wrapper. It also clones the instance and merges its errors and _checked state into its own.
 * LoadXml logs problems in ErrorWarnings instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Zone_SettingsClass : IDisposable
    {
        //Constructor ----------------- 

        public Zone_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Both flags are copied by value; other must not be null.
        /// </summary>
        public Zone_SettingsClass(Zone_SettingsClass other)
        {
            // clone all items
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Table = other.Table;
            Graphic = other.Graphic;
        }

        //Destructor  ----------------- 

        ~Zone_SettingsClass()
        {
            //dispose here
        }

        public string TagName { get { return "Zone_SettingsClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Table { get; set; } = false;
        public bool Graphic { get; set; } = false;

        /// <summary>
        /// True if Table or Graphic is set; for example, Table true and Graphic false reads true.
        /// The setter assigns the same value to both, and Test_ObjectClass._checked writes through
        /// it.
        /// </summary>
        public bool _checked
        {
            get { return Table || Graphic; ; }
            internal set { Table = Graphic = value; }
        }
        //public methods -----------------

        public Zone_SettingsClass Clone()
        {
            return new Zone_SettingsClass(this);
        }


        public XElement GetXml(bool forReport = false)
        {
            // Produces a Zone_SettingsClass root with Table and Graphic children holding "true" or
            // "false".
            XElement xTop = new XElement(XName.Get(TagName));          
            xTop.Add(new XElement(XName.Get("Table"), Table));
            xTop.Add(new XElement(XName.Get("Graphic"), Graphic));

            return xTop;
        }

        /// <summary>
        /// Test_ObjectClass passes the first child of its wrapper, which is null for an empty
        /// wrapper and then reaches the else branch. A missing child leaves its flag unchanged.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // confirm correct element
                if (xElement?.Name == TagName)
                {
                    // Casting a non-element first node throws, and the catch reports it.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case ("Table"):
                                // Text other than "true" or "false" in any case makes bool.Parse
                                // throw and stops the walk.
                                Table = bool.Parse(xNode.Value);
                                break;

                            case ("Graphic"):
                                Graphic = bool.Parse(xNode.Value);
                                break;

                            default:
                                // An unknown child is logged with its path, and the walk
                                // continues.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        // goto next element
                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
 
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // A copy of the list that Test_ObjectClass.GetErrors appends to its own result.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Called from Test_ObjectClass.Dispose; afterwards ErrorWarnings is null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // dispose of all disposable items here..
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
