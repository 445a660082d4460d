/*
 * Holds the settings of a line-differential block, writes them as a tab-indented text block with
 * CRLF line endings, and reads them back from an XML element. GetRio writes all four values, but
 * LoadRio reads only the ACTIVE child, so loading leaves IpickUp, D_PHI and TTrip unchanged.
 */
using System.Xml;
using System;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    public class LineDiff : IDisposable
    {
        public LineDiff()
        {
        }
        ~LineDiff()
        {
        }
        public bool Active { get; set; }
        public double IpickUp { get; set; }
        public double D_PHI { get; set; }
        public double TTrip { get; set; }

        internal string GetRio()
        {
            // Each double is formatted with the current culture's number format.
            return "" +
"\t\tBEGIN LINEDIFF\r\n" +
"\t\t\tACTIVE " + (Active ? 1 : 0).ToString() + "\r\n" +
"\t\t\tMETHOD CURRENT\r\n" +
"\t\t\tI-PICKUP> " + IpickUp.ToString() + "\r\n" +
"\t\t\tD-PHI " + D_PHI.ToString() + "\r\n" +
"\t\t\tTTRIP> " + TTrip.ToString() + "\r\n" +
"\t\tEND LINEDIFF\r\n";
        }
        public void LoadRio(XElement xElement)
        {
            // Any exception, including one from a null element, is swallowed, and values already
            // set stay set.
            try
            {
                // Only a namespace-less element named LINEDIFF is read; any other element changes
                // nothing.
                if (xElement.Name == "LINEDIFF")
                {
                    // The walk covers direct children only and stops at the first child that is
                    // not an element, such as text or a comment.
                    for (XElement child = xElement.FirstNode as XElement; child != null; child = child.NextNode as XElement)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "ACTIVE":
                                // "YES" or the "1" that GetRio writes sets Active; any other
                                // value clears it.
                                Active = child.Value == "YES" || child.Value == "1";
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void Dispose()
        {
        }
    }
}
