/*
 * Keeps a report made of six instrument report lists on top of the data held by
 * Base_InstrumentReports, and moves it to and from XML. The constructor starts every list empty,
 * and the copy constructor and Clone give a report with its own list objects. GetXml writes the
 * base data and then one wrapper element per list; LoadXml reads that shape back and records
 * anything it cannot place as a warning in ErrorWarnings. ClearErrors and GetErrors visit the base
 * and every list. Dispose drops the lists, so GetXml, ClearErrors and GetErrors must not be called
 * after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class CVTReport : Base_InstrumentReports
    {
        /// <summary>
        /// Every list starts empty, which lets the XML, error and indexer members use the lists
        /// without null checks.
        /// </summary>
        public CVTReport(TestTemplateTypes testTemplateType)
            : base(testTemplateType)
        {
            UK = new InstrumentReportList();
            Resistance = new InstrumentReportList();
            Excitation = new ExitationReportList();
            Ratio = new InstrumentReportList();
            Megger = new InstrumentReportList();
            SecondaryBurden = new InstrumentReportList();
        }

        /// <summary>
        /// Copy constructor. Element objects are cloned from other, and each list is created if the
        /// base left it unset, then cleared before it is filled.
        /// </summary>
        public CVTReport(CVTReport other)
            : base(other)
        {
            // other must not be null, because its lists are read directly after the base copy.
            if (UK == null)
                UK = new InstrumentReportList();
            Utilities.DisposeClear(UK);
            UK.AddRange(new InstrumentReportList(other.UK));

            if (Resistance == null)
                Resistance = new InstrumentReportList();
            Utilities.DisposeClear(Resistance);
            Resistance.AddRange(new InstrumentReportList(other.Resistance));

            if (Excitation == null)
                Excitation = new ExitationReportList();
            Utilities.DisposeClear(Excitation);
            Excitation.AddRange(new ExitationReportList(other.Excitation));

            if (Ratio == null)
                Ratio = new InstrumentReportList();
            Utilities.DisposeClear(Ratio);
            Ratio.AddRange(new InstrumentReportList(other.Ratio));

            if (Megger == null)
                Megger = new InstrumentReportList();
            Utilities.DisposeClear(Megger);
            Megger.AddRange(new InstrumentReportList(other.Megger));

            if (SecondaryBurden == null)
                SecondaryBurden = new InstrumentReportList();
            Utilities.DisposeClear(SecondaryBurden);
            SecondaryBurden.AddRange(new InstrumentReportList(other.SecondaryBurden));
        }

        public InstrumentReportList UK
        {
            get;
            set;
        }

        public InstrumentReportList Resistance
        {
            get;
            set;
        }

        public ExitationReportList Excitation
        {
            get;
            set;
        }

        public InstrumentReportList Ratio
        {
            get;
            set;
        }

        public InstrumentReportList Megger
        {
            get;
            set;
        }
        public InstrumentReportList SecondaryBurden
        {
            get;
            set;
        }
        /// <summary>
        /// Gives access to the lists by position. The order starts with SecondaryBurden and then
        /// runs UK through Megger, which differs from the XML order. Any index outside 0 to 5, such
        /// as 6 or -1, returns null instead of throwing.
        /// </summary>
        public override object this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return SecondaryBurden;
                    case 1: return UK;
                    case 2: return Resistance;
                    case 3: return Excitation;
                    case 4: return Ratio;
                    case 5: return Megger;
                    default: return null;
                }
            }
        }
        /// <summary>
        /// Has to equal the number of indexer cases, so that a loop from 0 to Count - 1 reaches
        /// every list and never the null default.
        /// </summary>
        public override int Count
        {
            get { return 6; }
        }

        #region Clone

        public CVTReport Clone()
        {
            return new CVTReport(this);
        }

        #endregion

        #region XML

        /// <summary>
        /// The CVTReport root holds the base XML first, then UK, Resistance, Excitation, Ratio,
        /// Megger and SecondaryBurden wrappers, each around that list's own XML; every list must be
        /// non-null here.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement myXml = new XElement(XName.Get("CVTReport"));

            myXml.Add(base.GetXml(false));

            myXml.Add(new XElement(XName.Get("UK"), UK.GetXml(false)));

            myXml.Add(new XElement(XName.Get("Resistance"), Resistance.GetXml(false)));

            myXml.Add(new XElement(XName.Get("Excitation"), Excitation.GetXml(false)));

            myXml.Add(new XElement(XName.Get("Ratio"), Ratio.GetXml(false)));

            myXml.Add(new XElement(XName.Get("Megger"), Megger.GetXml(false)));

            myXml.Add(new XElement(XName.Get("SecondaryBurden"), SecondaryBurden.GetXml(false)));

            return myXml;
        }

        public void LoadXml(XElement xElement)
        {
            const string eleName = "CVTReport";

            try
            {
                // An InstrumentReport root is accepted too. Together with the Tests case below,
                // XML written by InstrumentReport loads here with its Tests going into UK and its
                // Megger into Megger.
                if (xElement.Name == eleName  || xElement.Name == "InstrumentReport")
                {
                    // Each sibling node is cast to XElement, so a text or comment node between
                    // elements throws. That, a null xElement, or any exception from the calls
                    // below lands in the catch, which adds one warning and keeps whatever was
                    // loaded before it.
                    for (XElement ele = (XElement)xElement.FirstNode; ele != null; ele = (XElement)ele.NextNode)
                    {
                        switch (ele.Name.LocalName)
                        {
                            case "Base_InstrumentReports":
                                base.LoadXml(ele); 
                                // Each handled case ends in continue, so only names without a case
                                // reach the Unknown element warning after the switch.
                                continue;
                            case "Tests":
                            case "UK":
                                // A wrapper with no child element is skipped and the list keeps
                                // what it already held; for example, an empty Ratio element leaves
                                // Ratio unchanged rather than clearing it.
                                if (!ele.HasElements) 
                                    continue;
                                // Only the wrapper's first node goes to the list; if that node is
                                // text rather than an element, null is passed.
                                UK.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "Resistance":
                                if (!ele.HasElements)
                                    continue;
                                Resistance.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "Excitation":
                                if (!ele.HasElements)
                                    continue;
                                Excitation.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "Ratio":
                                if (!ele.HasElements)
                                    continue;
                                Ratio.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "Megger":
                                if (!ele.HasElements)
                                    continue;
                                Megger.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "SecondaryBurden":

                                if (!ele.HasElements)
                                    continue;
                                SecondaryBurden.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "TestObjects":
                                // Replaces rather than merges: TestObjects is cleared and refilled
                                // with one entry per TestObject child, stamped with the load time
                                // and priority 0. An element without such children therefore
                                // leaves it empty.
                                List<XElement> objects = ele.Elements("TestObject").ToList();
                                TestObjects.Clear();
                                for (int i = 0; i < objects.Count; i++)
                                    TestObjects.Add(new TestObjectReportElement() { Value = objects[i].Value, InsertDateTime = DateTime.Now, Priority = 0 });
                                continue;
                            case "TestTemplateType":
                                // A name that is not a TestTemplateTypes member makes Enum.Parse
                                // throw, which ends the load through the catch.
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
                // Records the same warning as a wrong root name, so ErrorWarnings alone does not
                // tell the two cases apart.
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element", eleName,
                    (xElement == null) ? "" : xElement.Name.LocalName,
                    (xElement == null) ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            UK.ClearErrors();
            Resistance.ClearErrors();
            Excitation.ClearErrors();
            Ratio.ClearErrors();
            Megger.ClearErrors();
            SecondaryBurden.ClearErrors();
            base.ClearErrors();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Each list is emptied through Utilities.DisposeClear and set to null before the base is
        /// disposed; on a second call the null checks skip the lists.
        /// </summary>
        public void Dispose()
        {
            if (UK != null)
                Utilities.DisposeClear(UK);
            UK = null;
            if (Resistance != null)
                Utilities.DisposeClear(Resistance);
            Resistance = null;
            if (Excitation != null)
                Utilities.DisposeClear(Excitation);
            Excitation = null;
            if (Ratio != null)
                Utilities.DisposeClear(Ratio);
            Ratio = null;
            if (Megger != null)
                Utilities.DisposeClear(Megger);
            Megger = null;
            if (SecondaryBurden != null)
                Utilities.DisposeClear(SecondaryBurden);
            SecondaryBurden = null;

            base.Dispose();
        }

        #endregion

        #region Get Errors
        /// <summary>
        /// Base errors come first, followed by each list's errors in XML order. All of them are
        /// copied into a new list that the caller may change without altering the sources.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errors = new List<ErrorWarning>(base.GetErrors());
            errors.AddRange(UK.GetErrors());
            errors.AddRange(Resistance.GetErrors());
            errors.AddRange(Excitation.GetErrors());
            errors.AddRange(Ratio.GetErrors());
            errors.AddRange(Megger.GetErrors());
            errors.AddRange(SecondaryBurden.GetErrors());
            return errors;
        }
        #endregion
    }
}
