/*
 * Keeps a report of eight instrument report lists, such as WindingResistance, TTR and
 * VectorGroupCheck, on top of the data held by Base_InstrumentReports, and moves it to and from
 * XML. The constructor starts every list empty, and the copy constructor and Clone give a report
 * with its own list objects. GetXml writes the base data plus one wrapper per list, in the same
 * order as the indexer. LoadXml reads that shape back but handles fewer names than the other
 * reports: it has no cases for TestObjects or TestTemplateType, and it passes on each wrapper's
 * first node without checking that one exists. Dispose drops all eight lists.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class TransformerReport : Base_InstrumentReports
    {
        public TransformerReport(TestTemplateTypes testTemplateType)
            : base(testTemplateType)
        {
            WindingResistance = new InstrumentReportList();
            TTR = new InstrumentReportList();
            MagneticBalance = new InstrumentReportList();
            UkPercent = new InstrumentReportList();
            Demagnetize = new InstrumentReportList();
            ContinuityTapChanger = new InstrumentReportList();
            Megger = new InstrumentReportList();
            VectorGroupCheck = new InstrumentReportList();
        }

        /// <summary>
        /// Copy constructor. Each list ends up holding clones of the elements of the matching list
        /// in other, so neither report shares the other's element objects.
        /// </summary>
        public TransformerReport(TransformerReport other)
            : base(other)
        {
            // other must not be null, because each of its eight lists is read directly.
            if (WindingResistance == null)
                WindingResistance = new InstrumentReportList();
            Utilities.DisposeClear(WindingResistance);
            WindingResistance.AddRange(new InstrumentReportList(other.WindingResistance));

            if (TTR == null)
                TTR = new InstrumentReportList();
            Utilities.DisposeClear(TTR);
            TTR.AddRange(new InstrumentReportList(other.TTR));

            if (MagneticBalance == null)
                MagneticBalance = new InstrumentReportList();
            Utilities.DisposeClear(MagneticBalance);
            MagneticBalance.AddRange(new InstrumentReportList(other.MagneticBalance));

            if (UkPercent == null)
                UkPercent = new InstrumentReportList();
            Utilities.DisposeClear(UkPercent);
            UkPercent.AddRange(new InstrumentReportList(other.UkPercent));

            if (Demagnetize == null)
                Demagnetize = new InstrumentReportList();
            Utilities.DisposeClear(Demagnetize);
            Demagnetize.AddRange(new InstrumentReportList(other.Demagnetize));

            if (ContinuityTapChanger == null)
                ContinuityTapChanger = new InstrumentReportList();
            Utilities.DisposeClear(ContinuityTapChanger);
            ContinuityTapChanger.AddRange(new InstrumentReportList(other.ContinuityTapChanger));

            if (Megger == null)
                Megger = new InstrumentReportList();
            Utilities.DisposeClear(Megger);
            Megger.AddRange(new InstrumentReportList(other.Megger));

            if (VectorGroupCheck == null)
                VectorGroupCheck = new InstrumentReportList();
            Utilities.DisposeClear(VectorGroupCheck);
            VectorGroupCheck.AddRange(new InstrumentReportList(other.VectorGroupCheck));
        }

        public InstrumentReportList WindingResistance
        {
            get;
            set;
        }

        public InstrumentReportList TTR
        {
            get;
            set;
        }

        public InstrumentReportList MagneticBalance
        {
            get;
            set;
        }
      
        public InstrumentReportList UkPercent
        {
            get;
            set;
        }
    
        public InstrumentReportList ContinuityTapChanger
        {
            get;
            set;
        }
     
        public InstrumentReportList Demagnetize
        {
            get;
            set;
        }
     
        public InstrumentReportList Megger
        {
            get;
            set;
        }

        public InstrumentReportList VectorGroupCheck
        {
            get;
            set;
        }

        /// <summary>
        /// This order matches the constructor and GetXml. Demagnetize is index 4 and
        /// ContinuityTapChanger 5, although they are declared the other way round. Any index
        /// outside 0 to 7 returns null.
        /// </summary>
        public override object this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return WindingResistance;
                    case 1: return TTR;
                    case 2: return MagneticBalance;
                    case 3: return UkPercent;
                    case 4: return Demagnetize;
                    case 5: return ContinuityTapChanger;
                    case 6: return Megger;
                    case 7: return VectorGroupCheck;
                    default: return null;
                }
            }
        }
        /// <summary>
        /// Kept equal to the indexer's case count. Adding a list means updating this, the indexer,
        /// both constructors, GetXml, LoadXml, ClearErrors, Dispose and GetErrors together.
        /// </summary>
        public override int Count
        {
            get { return 8; }
        }
        
        #region Clone

        /// <summary>
        /// The copy holds its own eight list objects, so adding to or clearing a list in one report
        /// leaves the other report's list as it was.
        /// </summary>
        public TransformerReport Clone()
        {
            return new TransformerReport(this);
        }

        #endregion

        #region XML

        /// <summary>
        /// Writes a TransformerReport root with the base XML first and then one wrapper per list,
        /// each around that list's XML; every list must be non-null here.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement myXml = new XElement(XName.Get("TransformerReport"));

            myXml.Add(base.GetXml(false));

            myXml.Add(new XElement(XName.Get("WindingResistance"), WindingResistance.GetXml(false)));

            myXml.Add(new XElement(XName.Get("TTR"), TTR.GetXml(false)));

            myXml.Add(new XElement(XName.Get("MagneticBalance"), MagneticBalance.GetXml(false)));

            myXml.Add(new XElement(XName.Get("UkPercent"), UkPercent.GetXml(false)));

            myXml.Add(new XElement(XName.Get("Demagnetize"), Demagnetize.GetXml(false)));

            myXml.Add(new XElement(XName.Get("ContinuityTapChanger"), ContinuityTapChanger.GetXml(false)));

            myXml.Add(new XElement(XName.Get("Megger"), Megger.GetXml(false)));

            myXml.Add(new XElement(XName.Get("VectorGroupCheck"), VectorGroupCheck.GetXml(false)));

            return myXml;
        }

        public void LoadXml(XElement xElement)
        {
            const string eleName = "TransformerReport";

            try
            {
                // Only a TransformerReport root is accepted; a null xElement throws here and the
                // catch records it.
                if (xElement.Name == eleName)
                {
                    // Siblings are cast to XElement, so a text or comment node between elements
                    // throws. The load then ends in the catch, keeping the lists as far as they
                    // were read.
                    for (XElement ele = (XElement)xElement.FirstNode; ele != null; ele = (XElement)ele.NextNode)
                    {
                        switch (ele.Name.LocalName)
                        {
                            // ZeroSequenceImpedance is skipped without a warning, and its content
                            // is not read.
                            case "ZeroSequenceImpedance":
                                continue;
                            case "Base_InstrumentReports":
                                base.LoadXml(ele);
                                continue;
                            case "WindingResistance":
                                // Unlike the other reports there is no HasElements check here. An
                                // empty wrapper, or one whose first node is text, hands null to
                                // the list's LoadXml.
                                WindingResistance.LoadXml(ele.FirstNode as XElement);
                                continue;
                            // A VG_TR_NL wrapper is read into TTR, the same way as a TTR wrapper.
                            case "VG_TR_NL":
                            case "TTR":
                                TTR.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "MagneticBalance":
                                MagneticBalance.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "UkPercent":
                                UkPercent.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "Demagnetize":
                                Demagnetize.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "ContinuityTapChanger":
                                ContinuityTapChanger.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "Megger":
                                Megger.LoadXml(ele.FirstNode as XElement);
                                continue;
                            case "VectorGroupCheck":
                                VectorGroupCheck.LoadXml(ele.FirstNode as XElement);
                                continue;
                        }
                        // TestObjects, TestTemplateType and every other name without a case end up
                        // here as Unknown element warnings, and the loop goes on with the next
                        // sibling.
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
                // Any exception, whether from the root check or from a list's LoadXml, is recorded
                // as this one warning, and the lists keep what had been read.
                ErrorWarnings.Add(new ErrorWarning(
                    "Invalid element", eleName,
                    (xElement == null) ? "" : xElement.Name.LocalName,
                    (xElement == null) ? "" : Utilities.GetPath(xElement),
                    ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears every list's errors and then the base's. It relies on the lists still being set,
        /// so it cannot be called after Dispose.
        /// </summary>
        public void ClearErrors()
        {
            WindingResistance.ClearErrors();
            TTR.ClearErrors();
            MagneticBalance.ClearErrors();
            UkPercent.ClearErrors();
            Demagnetize.ClearErrors();
            ContinuityTapChanger.ClearErrors();
            Megger.ClearErrors();
            VectorGroupCheck.ClearErrors();
            base.ClearErrors();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Each list is emptied through Utilities.DisposeClear and set to null before the base is
        /// disposed; on a repeated call the null checks skip the lists.
        /// </summary>
        public void Dispose()
        {
            if (WindingResistance != null)
                Utilities.DisposeClear(WindingResistance);
            WindingResistance = null;
            if (TTR != null)
                Utilities.DisposeClear(TTR);
            TTR = null;
            if (MagneticBalance != null)
                Utilities.DisposeClear(MagneticBalance);
            MagneticBalance = null;
            if (UkPercent != null)
                Utilities.DisposeClear(UkPercent);
            UkPercent = null;
            if (Demagnetize != null)
                Utilities.DisposeClear(Demagnetize);
            Demagnetize= null;
            if (ContinuityTapChanger != null)
                Utilities.DisposeClear(ContinuityTapChanger);
            ContinuityTapChanger = null;
            if (Megger != null)
                Utilities.DisposeClear(Megger);
            Megger = null;
            if (VectorGroupCheck != null)
                Utilities.DisposeClear(VectorGroupCheck);
            VectorGroupCheck = null;

            base.Dispose();
        }

        #endregion

        #region Get Errors
        /// <summary>
        /// Base errors come first, then each list's errors in indexer order, all copied into a new
        /// list that the caller may change freely.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errors = new List<ErrorWarning>(base.GetErrors());
            errors.AddRange(WindingResistance.GetErrors());
            errors.AddRange(TTR.GetErrors());
            errors.AddRange(MagneticBalance.GetErrors());
            errors.AddRange(UkPercent.GetErrors());
            errors.AddRange(Demagnetize.GetErrors());
            errors.AddRange(ContinuityTapChanger.GetErrors());
            errors.AddRange(Megger.GetErrors());
            errors.AddRange(VectorGroupCheck.GetErrors());
            return errors;
        }
        #endregion
    }
}
