/*
 * Keeps a report with two instrument report lists, Tests and Megger, on top of the data held by
 * Base_InstrumentReports, and moves it to and from XML. GetXml writes an InstrumentReport root
 * with the base data followed by a Tests wrapper and a Megger wrapper. LoadXml reads that shape
 * back by passing each wrapper's content to the matching list's LoadXml, and notes anything else
 * in ErrorWarnings. Dispose drops both lists, after which GetXml, ClearErrors and GetErrors cannot
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class InstrumentReport : Base_InstrumentReports
    {
        public InstrumentReport(TestTemplateTypes testTemplateType)
            : base(testTemplateType)
        {
            Tests = new InstrumentReportList();
            Megger = new InstrumentReportList();

        }

        /// <summary>
        /// Copy constructor. Element objects are cloned from other, and each list is created if the
        /// base left it unset, then cleared before copying.
        /// </summary>
        public InstrumentReport(InstrumentReport other)
            : base(other)
        {
            // other must not be null, since its lists are read directly.
            if (Tests == null)
                Tests = new InstrumentReportList();
            Utilities.DisposeClear(Tests);
            Tests.AddRange(new InstrumentReportList(other.Tests));

            if (Megger == null)
                Megger = new InstrumentReportList();
            Utilities.DisposeClear(Megger);
            Megger.AddRange(new InstrumentReportList(other.Megger));

        }

        public InstrumentReportList Tests
        {
            get;
            set;
        }

        public InstrumentReportList Megger
        {
            get;
            set;
        }

        /// <summary>
        /// Index 0 is Tests and 1 is Megger; any other index, including Count itself, returns null.
        /// </summary>
        public override object this[int index]
        {
            get
            {
                switch(index)
                {
                    case 0: return Tests;
                    case 1: return Megger;
                    default: return null;
                }
            }
        }
        public override int Count
        {
            get { return 2; }
        }

        #region Clone

        public InstrumentReport Clone()
        {
            return new InstrumentReport(this);
        }

        #endregion

        #region XML

        /// <summary>
        /// CVTReport.LoadXml also accepts this InstrumentReport root. It reads the Tests wrapper
        /// into its UK list and the Megger wrapper into its Megger list.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement myXml = new XElement(XName.Get("InstrumentReport"));

            myXml.Add(base.GetXml(false));


            myXml.Add(new XElement(XName.Get("Tests"), Tests.GetXml(false)));

            myXml.Add(new XElement(XName.Get("Megger"), Megger.GetXml(false)));

            return myXml;
        }

        public void LoadXml(XElement xElement)
        {
            const string eleName = "InstrumentReport";

            try
            {
                // Only this root name is accepted; a null xElement throws on this line and is
                // recorded by the catch.
                if (xElement.Name == eleName)
                {
                    // Siblings are cast to XElement, so a text or comment node between them
                    // throws. That ends the load in the catch, keeping what was read before it.
                    for (XElement ele = (XElement)xElement.FirstNode; ele != null; ele = (XElement)ele.NextNode)
                    {
                        switch (ele.Name.LocalName)
                        {
                            case "Base_InstrumentReports": 
                                base.LoadXml(ele); 
                                continue;
                            case "Tests":
                                // An empty wrapper is skipped, which leaves Tests as it was
                                // instead of clearing it.
                                if (!ele.HasElements) 
                                    continue;
                                Tests.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "Megger":
                                if (!ele.HasElements) 
                                    continue;
                                Megger.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "TestObjects":
                                List<XElement> objects = ele.Elements("TestObject").ToList();
                                // TestObjects is replaced, not merged; each TestObject child
                                // becomes an entry stamped with the load time and priority 0.
                                TestObjects.Clear();
                                for (int i = 0; i < objects.Count; i++)
                                    TestObjects.Add(new TestObjectReportElement() { Value = objects[i].Value, InsertDateTime = DateTime.Now, Priority = 0 });
                                continue;
                            case "TestTemplateType":
                                // A name outside TestTemplateTypes makes Enum.Parse throw, which
                                // ends the load.
                                TestTemplateType = (TestTemplateTypes)Enum.Parse(typeof(TestTemplateTypes), ele.Value);
                                continue;
                        }
                        ErrorWarnings.Add(new ErrorWarning(
                            "Unknown element", eleName,
                            ele.Name.LocalName,
                            Utilities.GetPath(ele),
                            ErrorWarningTypes.Warning));
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element", eleName,
                    (xElement == null) ? "" : xElement.Name.LocalName,
                    (xElement == null) ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
            catch 
            {
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element", eleName,
                    (xElement == null) ? "" : xElement.Name.LocalName,
                    (xElement == null) ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            Tests.ClearErrors();
            Megger.ClearErrors();
            base.ClearErrors();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Both lists are emptied through Utilities.DisposeClear and set to null, and only then is
        /// the base disposed.
        /// </summary>
        public void Dispose()
        {
            if (Tests != null)
                Utilities.DisposeClear(Tests);
            Tests = null;
            if (Megger != null)
                Utilities.DisposeClear(Megger);
            Megger = null;

            base.Dispose();
        }

        #endregion

        #region Get Errors
        /// <summary>
        /// Base errors come first, then Tests, then Megger, all copied into a new list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errors = new List<ErrorWarning>(base.GetErrors());
            errors.AddRange(Tests.GetErrors());
            errors.AddRange(Megger.GetErrors());
            return errors;
        }
        #endregion
    }
}
