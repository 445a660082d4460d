/*
 * Holds one test result: frame number and time, total time, repetition number, two bitmasks (trip
 * and binary output), two contact-trigger flags and a reason. GetXml writes these as child
 * elements, and LoadXml reads them back by element name, recording problems in ErrorWarnings
 * instead of throwing. The copy constructor backs Clone, and the == operator compares only part of
 * the state. Dispose drops the ErrorWarnings list, which LoadXml, ClearErrors and GetErrors all
 * rely on.
 */
namespace QuareLia.DataManager
{
    using QuareLia.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class TestResultData : IDisposable, ICloneable, QuareLia.Interfaces.IXmlProvider, QuareLia.Interfaces.IErrorWarningProvider
    {
        /// <summary>
        /// Emits a TestResultData element with one child per value in a fixed order; LoadXml
        /// matches children by name, so it does not depend on that order. Reason is written as its
        /// enum name, which Enum.Parse in LoadXml reads back.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement el = new XElement(XName.Get(nameof(TestResultData)));

            el.Add(new XElement(XName.Get(nameof(FrameNumber)), FrameNumber));
            el.Add(new XElement(XName.Get(nameof(FrameTime)), FrameTime));
            el.Add(new XElement(XName.Get(nameof(HaveContactTriggerEndOfDelayAfterTrigger)), HaveContactTriggerEndOfDelayAfterTrigger));
            el.Add(new XElement(XName.Get(nameof(HaveContactTriggerStartOfDelayAfterTrigger)), HaveContactTriggerStartOfDelayAfterTrigger));
            el.Add(new XElement(XName.Get(nameof(RepetitionNumber)), RepetitionNumber));
            el.Add(new XElement(XName.Get(nameof(TotalTime)), TotalTime));
            el.Add(new XElement(XName.Get(nameof(TripMonitor)), TripMonitor));
            el.Add(new XElement(XName.Get(nameof(BinaryOutputMonitor)), BinaryOutputMonitor));
            el.Add(new XElement(XName.Get(nameof(Reason)), Reason));

            return el;
        }

        public void LoadXml(XElement xElement)
        {
            string typeName = nameof(TestResultData);

            try
            {
                // Preset so that, when the XML has no BinaryOutputMonitor element, the property
                // holds int.MinValue instead of its earlier value; other fields missing from the
                // XML keep whatever they held before.
                BinaryOutputMonitor = int.MinValue;

                // A null xElement throws here and lands in the catch, which reports it with an
                // empty name and path.
                if (xElement.Name == typeName)  // e.g. TestResultData
                {
                    // Each child is cast to XElement, so a text or comment node among the children
                    // throws InvalidCastException; the catch then reports the whole element, and
                    // fields read before that point stay set.
                    for (XElement el = (XElement)xElement.FirstNode; el != null; el = (XElement)el.NextNode)
                    {
                        switch (el.Name.LocalName)
                        {
                            case nameof(FrameNumber):
                                // A malformed or out-of-range number throws here; the catch stops
                                // the loop, so later children are not read.
                                FrameNumber = int.Parse(el.Value);
                                break;
                            case nameof(FrameTime):
                                FrameTime = int.Parse(el.Value);
                                break;
                            // The older name HaveContactTrigger is also accepted and fills the
                            // end-of-delay flag.
                            case "HaveContactTrigger":
                            case nameof(HaveContactTriggerEndOfDelayAfterTrigger):
                                HaveContactTriggerEndOfDelayAfterTrigger = Utilities.ParseBool(el, typeName, ErrorWarnings);
                                break;
                            case nameof(HaveContactTriggerStartOfDelayAfterTrigger):
                                HaveContactTriggerStartOfDelayAfterTrigger = Utilities.ParseBool(el, typeName, ErrorWarnings);
                                break;
                            case nameof(RepetitionNumber):
                                RepetitionNumber = int.Parse(el.Value);
                                break;
                            case nameof(TotalTime):
                                TotalTime = int.Parse(el.Value);
                                break;
                            case nameof(TripMonitor):
                                TripMonitor = int.Parse(el.Value);
                                break;
                            case nameof(BinaryOutputMonitor):
                                BinaryOutputMonitor = int.Parse(el.Value);
                                break;
                            case nameof(Reason):
                                // Enum.Parse accepts a member name or a numeric string and throws
                                // on anything else, which also ends the load through the catch.
                                Reason = (Result_Reason)Enum.Parse(typeof(Result_Reason), el.Value);
                                break;
                            default:
                                // An unknown child only adds a warning; reading continues with the
                                // next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", typeName, el.Name.LocalName, Utilities.GetPath(el, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", typeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", typeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so callers can add or remove entries without changing the stored
            // list.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public TestResultData()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public TestResultData(TestResultData other)
        {
            // other must not be null.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            FrameNumber = other.FrameNumber;
            FrameTime = other.FrameTime;
            TotalTime = other.TotalTime;
            TripMonitor = other.TripMonitor;
            BinaryOutputMonitor = other.BinaryOutputMonitor;
            HaveContactTriggerStartOfDelayAfterTrigger = other.HaveContactTriggerStartOfDelayAfterTrigger;
            HaveContactTriggerEndOfDelayAfterTrigger = other.HaveContactTriggerEndOfDelayAfterTrigger;
            RepetitionNumber = other.RepetitionNumber;
            Reason = other.Reason;
        }

        ~TestResultData()
        {
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public int FrameNumber { get; set; }
        public int FrameTime { get; set; }
        public int TotalTime { get; set; }
        public int TripMonitor { get; set; }
        public int BinaryOutputMonitor { get; set; }
        public bool HaveContactTriggerEndOfDelayAfterTrigger { get; set; }
        public bool HaveContactTriggerStartOfDelayAfterTrigger { get; set; }
        public int RepetitionNumber { get; set; }
        public QuareLia.Result_Reason Reason { get; set; }

        /// <summary>
        /// Index i holds bit i of TripMonitor, with Math.Pow(2, i) giving masks 1, 2, 4 and so on
        /// up to 128. For example, TripMonitor = 5 (binary 101) gives [1,0,1,0,0,0,0,0]; bits above
        /// 7 are ignored.
        /// </summary>
        public int[] TripValues
        {
            get
            {
                int[] vals = new int[8];
                for (int i = 0; i < 8; i++)
                {
                    if ((TripMonitor & (int)Math.Pow(2, i)) != 0)
                        vals[i] = 1;
                    else
                        vals[i] = 0;
                }
                return vals;
            }
        }
      
        /// <summary>
        /// Same decoding as TripValues, applied to BinaryOutputMonitor; the int.MinValue preset
        /// from LoadXml has only bit 31 set, so it decodes to eight zeros.
        /// </summary>
        public int[] BinaryOutputtValues
        {
            get
            {
                int[] vals = new int[8];
                for (int i = 0; i < 8; i++)
                {
                    if ((BinaryOutputMonitor & (int)Math.Pow(2, i)) != 0)
                        vals[i] = 1;
                    else
                        vals[i] = 0;
                }
                return vals;
            }
        }


        public object Clone()
        {
            return new TestResultData(this);
        }

        /// <summary>
        /// Two nulls, or the same instance, compare equal, and exactly one null compares unequal.
        /// Otherwise only TripMonitor, both contact-trigger flags and FrameNumber are compared, so
        /// two results that differ only in TotalTime, RepetitionNumber, BinaryOutputMonitor or
        /// Reason are equal.
        /// </summary>
        public static bool operator ==(TestResultData T1, TestResultData T2)
        {
            if (ReferenceEquals(T1, T2))
                return true;
            if (T1 is null || T2 is null)
                return false;

            return (T1.TripMonitor == T2.TripMonitor) &&
                   (T1.HaveContactTriggerStartOfDelayAfterTrigger == T2.HaveContactTriggerStartOfDelayAfterTrigger) &&
                   (T1.HaveContactTriggerEndOfDelayAfterTrigger == T2.HaveContactTriggerEndOfDelayAfterTrigger) &&
                   (T1.FrameNumber == T2.FrameNumber);
        }

        public static bool operator !=(TestResultData T1, TestResultData T2)
        {
            return !(T1 == T2);
        }

        public override string ToString()
        {
            // Tab-separated fields with zero padding, e.g. TotalTime 1234 becomes TT:000001234;
            // BinaryOutputMonitor is not included.
            return "\tTT:" + TotalTime.ToString("000000000") + "\t   FT:" + FrameTime.ToString("000000") + "\t   FN:" + FrameNumber.ToString("000000") + "\t   TM:" + TripMonitor.ToString() + "\t   RepNumber:" + RepetitionNumber.ToString("00000") + "\t   HST:" + HaveContactTriggerStartOfDelayAfterTrigger.ToString() + "\t   HET:" + HaveContactTriggerEndOfDelayAfterTrigger.ToString() + "\t   Res:" + Reason.ToString();
        }
        
        /// <summary>
        /// Equals and GetHashCode keep reference identity, so Equals and dictionary lookups can
        /// treat two results as different even when == reports them equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Empties and then nulls ErrorWarnings; the list must be assigned again before LoadXml,
        /// ClearErrors or GetErrors are used, and any exception here is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }

    }
}
