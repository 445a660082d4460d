/*
 * Serializes the settings and results of the magnetic balance test into one new XElement tree on
 * each call. GetXml writes plain values straight in as element content. It asks each nested object
 * for its own XML through that object's GetXml, passing forReport down unchanged; this method does
 * not branch on that flag itself. Children are grouped by the S1, S2 and Dev prefixes, each split
 * into A, B and C blocks, followed by the S1 absolute values, a few flags and the rows of
 * dt_Trans_MB.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region internal class Transformers

        #region Transformer_MagneticBalance
        /// <summary>
        /// Uschovava parametry zkouskove metody Transformer_MagneticBalance
        /// </summary>
        public partial class Transformer_MagneticBalance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region public methods

            /// <summary>
            /// Returns a root named MagneticBalance whose children appear in exactly the order of
            /// the Add calls below, each child named after the member it holds, so renaming a
            /// string here changes the output. Every member whose GetXml is called must be
            /// non-null, because the calls have no check and a null member throws
            /// NullReferenceException before anything is returned.
            /// </summary>
            public XElement GetXml(Boolean forReport = false)
            {
                XElement xml = new XElement(XName.Get("MagneticBalance"));
                // Plain values become element text: XElement converts common primitives such as
                // numbers, booleans and dates with XmlConvert and other objects with ToString, and
                // a null value leaves an empty SupplyDirection element rather than failing.
                xml.Add(new XElement(XName.Get("SupplyDirection"), SupplyDirection));
                xml.Add(new XElement(XName.Get("TapPosition"), TapPosition));
                xml.Add(new XElement(XName.Get("SelectionPhase"), SelectionPhase));
                xml.Add(new XElement(XName.Get("DisplayValue"), DisplayValue));
                xml.Add(new XElement(XName.Get("Report"), Report));

                // The result of Vtest.GetXml becomes the content of a wrapper element named Vtest,
                // so if it returns an element, that element's own root sits one level below the
                // wrapper.
                xml.Add(new XElement(XName.Get("Vtest"), Vtest.GetXml(forReport)));
                // StateTime is handled the same way as Vtest, its GetXml output placed inside a
                // StateTime wrapper.
                xml.Add(new XElement(XName.Get("StateTime"), StateTime.GetXml(forReport)));

                // Nine S1 entries for phase A with suffixes 1 to 9; the B and C blocks repeat the
                // pattern, giving 27 S1 children in A, then B, then C order.
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A1"), Trans_MB_S1_A1.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A2"), Trans_MB_S1_A2.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A3"), Trans_MB_S1_A3.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A4"), Trans_MB_S1_A4.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A5"), Trans_MB_S1_A5.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A6"), Trans_MB_S1_A6.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A7"), Trans_MB_S1_A7.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A8"), Trans_MB_S1_A8.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A9"), Trans_MB_S1_A9.GetXml(forReport)));

                xml.Add(new XElement(XName.Get("Trans_MB_S1_B1"), Trans_MB_S1_B1.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B2"), Trans_MB_S1_B2.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B3"), Trans_MB_S1_B3.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B4"), Trans_MB_S1_B4.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B5"), Trans_MB_S1_B5.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B6"), Trans_MB_S1_B6.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B7"), Trans_MB_S1_B7.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B8"), Trans_MB_S1_B8.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B9"), Trans_MB_S1_B9.GetXml(forReport)));

                // Last of the three S1 blocks; after it the S2 blocks follow with the same names
                // except for the group prefix.
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C1"), Trans_MB_S1_C1.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C2"), Trans_MB_S1_C2.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C3"), Trans_MB_S1_C3.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C4"), Trans_MB_S1_C4.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C5"), Trans_MB_S1_C5.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C6"), Trans_MB_S1_C6.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C7"), Trans_MB_S1_C7.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C8"), Trans_MB_S1_C8.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C9"), Trans_MB_S1_C9.GetXml(forReport)));

                // The S2 group has all nine entries per phase, the same as S1.
                xml.Add(new XElement(XName.Get("Trans_MB_S2_A1"), Trans_MB_S2_A1.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_A2"), Trans_MB_S2_A2.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_A3"), Trans_MB_S2_A3.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_A4"), Trans_MB_S2_A4.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_A5"), Trans_MB_S2_A5.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_A6"), Trans_MB_S2_A6.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_A7"), Trans_MB_S2_A7.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_A8"), Trans_MB_S2_A8.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_A9"), Trans_MB_S2_A9.GetXml(forReport)));

                xml.Add(new XElement(XName.Get("Trans_MB_S2_B1"), Trans_MB_S2_B1.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_B2"), Trans_MB_S2_B2.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_B3"), Trans_MB_S2_B3.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_B4"), Trans_MB_S2_B4.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_B5"), Trans_MB_S2_B5.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_B6"), Trans_MB_S2_B6.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_B7"), Trans_MB_S2_B7.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_B8"), Trans_MB_S2_B8.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_B9"), Trans_MB_S2_B9.GetXml(forReport)));

                xml.Add(new XElement(XName.Get("Trans_MB_S2_C1"), Trans_MB_S2_C1.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_C2"), Trans_MB_S2_C2.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_C3"), Trans_MB_S2_C3.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_C4"), Trans_MB_S2_C4.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_C5"), Trans_MB_S2_C5.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_C6"), Trans_MB_S2_C6.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_C7"), Trans_MB_S2_C7.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_C8"), Trans_MB_S2_C8.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_S2_C9"), Trans_MB_S2_C9.GetXml(forReport)));

                // The Dev group has only three entries per phase, so it adds 9 children, against
                // 27 for each of S1 and S2, again in A, B, C order.
                xml.Add(new XElement(XName.Get("Trans_MB_Dev_A1"), Trans_MB_Dev_A1.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_Dev_A2"), Trans_MB_Dev_A2.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_Dev_A3"), Trans_MB_Dev_A3.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_Dev_B1"), Trans_MB_Dev_B1.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_Dev_B2"), Trans_MB_Dev_B2.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_Dev_B3"), Trans_MB_Dev_B3.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_Dev_C1"), Trans_MB_Dev_C1.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_Dev_C2"), Trans_MB_Dev_C2.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("Trans_MB_Dev_C3"), Trans_MB_Dev_C3.GetXml(forReport)));

                // The abs values are written as plain content, not through GetXml, and appear here
                // only for S1, covering all 27 combinations of phase and index from 1 to 9.
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A1_abs"), Trans_MB_S1_A1_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A2_abs"), Trans_MB_S1_A2_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A3_abs"), Trans_MB_S1_A3_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A4_abs"), Trans_MB_S1_A4_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A5_abs"), Trans_MB_S1_A5_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A6_abs"), Trans_MB_S1_A6_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A7_abs"), Trans_MB_S1_A7_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A8_abs"), Trans_MB_S1_A8_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_A9_abs"), Trans_MB_S1_A9_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B1_abs"), Trans_MB_S1_B1_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B2_abs"), Trans_MB_S1_B2_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B3_abs"), Trans_MB_S1_B3_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B4_abs"), Trans_MB_S1_B4_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B5_abs"), Trans_MB_S1_B5_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B6_abs"), Trans_MB_S1_B6_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B7_abs"), Trans_MB_S1_B7_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B8_abs"), Trans_MB_S1_B8_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_B9_abs"), Trans_MB_S1_B9_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C1_abs"), Trans_MB_S1_C1_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C2_abs"), Trans_MB_S1_C2_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C3_abs"), Trans_MB_S1_C3_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C4_abs"), Trans_MB_S1_C4_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C5_abs"), Trans_MB_S1_C5_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C6_abs"), Trans_MB_S1_C6_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C7_abs"), Trans_MB_S1_C7_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C8_abs"), Trans_MB_S1_C8_abs));
                xml.Add(new XElement(XName.Get("Trans_MB_S1_C9_abs"), Trans_MB_S1_C9_abs));

                // These two members are added as direct content, so their text comes from
                // XmlConvert or ToString depending on their type, not from a nested GetXml call.
                xml.Add(new XElement(XName.Get("Trans_dt_EqualTap_MB"), Trans_dt_EqualTap_MB));
                xml.Add(new XElement(XName.Get("Trans_dt_WithoutAngle"), Trans_dt_WithoutAngle));

                // InsertTapMode is the only member in this block serialized through its own
                // GetXml; DontChangeHardwareSettings on the next line is written as a plain value.
                xml.Add(new XElement(XName.Get("InsertTapMode"), InsertTapMode.GetXml(forReport)));
                xml.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));

                // W2_visible and Dev_visible are written as plain content in the same way as the
                // header values at the top.
                xml.Add(new XElement(XName.Get("W2_visible"), W2_visible));
                xml.Add(new XElement(XName.Get("Dev_visible"), Dev_visible));
                // Each row of dt_Trans_MB is read in Rows order. The cell in the column named by
                // colTransMBDataTable.colObject.ToString() must hold a Transformer_MB_Result,
                // because otherwise the as-cast gives null and the GetXml call throws. XElement
                // enumerates the lazy Select while this element is built, so the rows are
                // serialized at this moment and each result becomes a child of dt_Trans_MB; an
                // empty table leaves an empty dt_Trans_MB element.
                xml.Add(new XElement(XName.Get("dt_Trans_MB"), dt_Trans_MB.Rows.Cast<DataRow>().Select(r => (r[colTransMBDataTable.colObject.ToString()] as Transformer_MB_Result).GetXml(forReport))));

                // The caller receives the new tree; this method neither attaches it to a document
                // nor keeps a reference to it.
                return xml;
            }
            #endregion
        }
        #endregion

        #endregion
    }
}
