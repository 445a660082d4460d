/*
 * Turns one Transformer_MB_Result into a LINQ to XML tree rooted at an element named Result.
 * GetXml appends its children in a fixed order: three tap scalars, the nested Vcal object,
 * fifty-four nested measurement objects for the S1 and S2 groups, and then the S1 relative and
 * absolute values as plain element text. Each nested object is asked for its own XML through its
 * GetXml call, and that result is wrapped in an element named after the property. A new root
 * element is built on every call, so repeated calls return separate trees.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_MB_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Returns a Result element with 112 children: 3 scalars, 1 Vcal, 54 nested groups (S1
            /// and S2, letters A to C, indices 1 to 9), 27 relative values and 27 absolute values.
            /// The count is 3 + 1 + 54 + 27 + 27 = 112, and the children appear in exactly the
            /// order of the Add calls below.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // XName.Get is given only a local name, so this element and every child are in no
                // namespace, and anything reading this XML must look the names up without one.
                var result = new XElement(XName.Get("Result"));
                // LINQ to XML writes a scalar's value as the element's text. A null value adds no
                // content, so the element is still written, but empty rather than left out.
                result.Add(new XElement(XName.Get("TapNo"), TapNo));
                result.Add(new XElement(XName.Get("TapVoltage"), TapVoltage));
                result.Add(new XElement(XName.Get("NextTap"), NextTap));

                // Vcal must be non-null here, and so must every Trans_MB_S1 and Trans_MB_S2 object
                // below. A null property throws NullReferenceException before the method returns,
                // so the caller gets no Result at all. Whatever Vcal.GetXml returns becomes the
                // content of a Vcal wrapper, so the nested object's own markup sits one level
                // below the Vcal element.
                result.Add(new XElement(XName.Get("Vcal"), Vcal.GetXml()));

                // Each element name is a string literal that matches its property name only
                // because it was typed that way. Renaming a property does not change its XML name,
                // so the tag and the property on a line must be edited together to keep the output
                // the same. The S1 block runs A1 to A9, then B1 to B9, then C1 to C9.
                result.Add(new XElement(XName.Get("Trans_MB_S1_A1"), Trans_MB_S1_A1.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_A2"), Trans_MB_S1_A2.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_A3"), Trans_MB_S1_A3.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_A4"), Trans_MB_S1_A4.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_A5"), Trans_MB_S1_A5.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_A6"), Trans_MB_S1_A6.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_A7"), Trans_MB_S1_A7.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_A8"), Trans_MB_S1_A8.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_A9"), Trans_MB_S1_A9.GetXml()));

                result.Add(new XElement(XName.Get("Trans_MB_S1_B1"), Trans_MB_S1_B1.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_B2"), Trans_MB_S1_B2.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_B3"), Trans_MB_S1_B3.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_B4"), Trans_MB_S1_B4.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_B5"), Trans_MB_S1_B5.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_B6"), Trans_MB_S1_B6.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_B7"), Trans_MB_S1_B7.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_B8"), Trans_MB_S1_B8.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_B9"), Trans_MB_S1_B9.GetXml()));

                result.Add(new XElement(XName.Get("Trans_MB_S1_C1"), Trans_MB_S1_C1.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_C2"), Trans_MB_S1_C2.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_C3"), Trans_MB_S1_C3.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_C4"), Trans_MB_S1_C4.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_C5"), Trans_MB_S1_C5.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_C6"), Trans_MB_S1_C6.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_C7"), Trans_MB_S1_C7.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_C8"), Trans_MB_S1_C8.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S1_C9"), Trans_MB_S1_C9.GetXml()));

                // The S2 block repeats the S1 layout with the same 27 letter and index pairs. The
                // 0-based child position of any nested group is 4 + 27*s + 9*letter + (n - 1),
                // where s is 0 for S1 and 1 for S2, and letter is 0 for A, 1 for B and 2 for C.
                // For example, Trans_MB_S2_B4 lands at 4 + 27 + 9 + 3 = 43.
                result.Add(new XElement(XName.Get("Trans_MB_S2_A1"), Trans_MB_S2_A1.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_A2"), Trans_MB_S2_A2.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_A3"), Trans_MB_S2_A3.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_A4"), Trans_MB_S2_A4.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_A5"), Trans_MB_S2_A5.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_A6"), Trans_MB_S2_A6.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_A7"), Trans_MB_S2_A7.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_A8"), Trans_MB_S2_A8.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_A9"), Trans_MB_S2_A9.GetXml()));

                result.Add(new XElement(XName.Get("Trans_MB_S2_B1"), Trans_MB_S2_B1.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_B2"), Trans_MB_S2_B2.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_B3"), Trans_MB_S2_B3.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_B4"), Trans_MB_S2_B4.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_B5"), Trans_MB_S2_B5.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_B6"), Trans_MB_S2_B6.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_B7"), Trans_MB_S2_B7.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_B8"), Trans_MB_S2_B8.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_B9"), Trans_MB_S2_B9.GetXml()));

                result.Add(new XElement(XName.Get("Trans_MB_S2_C1"), Trans_MB_S2_C1.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_C2"), Trans_MB_S2_C2.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_C3"), Trans_MB_S2_C3.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_C4"), Trans_MB_S2_C4.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_C5"), Trans_MB_S2_C5.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_C6"), Trans_MB_S2_C6.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_C7"), Trans_MB_S2_C7.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_C8"), Trans_MB_S2_C8.GetXml()));
                result.Add(new XElement(XName.Get("Trans_MB_S2_C9"), Trans_MB_S2_C9.GetXml()));


                // From here the values are passed straight in rather than through GetXml, so each
                // becomes element text rather than a nested tree. This relative block and the
                // absolute block below each hold the 27 S1 entries, in the same A, B, C and 1 to 9
                // order. This block fills child positions 58 to 84.
                result.Add(new XElement(XName.Get("Trans_MB_S1_A1_Relative"), Trans_MB_S1_A1_Relative)); //VAR  相对误差
                result.Add(new XElement(XName.Get("Trans_MB_S1_A2_Relative"), Trans_MB_S1_A2_Relative));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A3_Relative"), Trans_MB_S1_A3_Relative));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A4_Relative"), Trans_MB_S1_A4_Relative));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A5_Relative"), Trans_MB_S1_A5_Relative));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A6_Relative"), Trans_MB_S1_A6_Relative));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A7_Relative"), Trans_MB_S1_A7_Relative));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A8_Relative"), Trans_MB_S1_A8_Relative));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A9_Relative"), Trans_MB_S1_A9_Relative));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B1_Relative"), Trans_MB_S1_B1_Relative));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B2_Relative"), Trans_MB_S1_B2_Relative));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B3_Relative"), Trans_MB_S1_B3_Relative));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B4_Relative"), Trans_MB_S1_B4_Relative));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B5_Relative"), Trans_MB_S1_B5_Relative));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B6_Relative"), Trans_MB_S1_B6_Relative));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B7_Relative"), Trans_MB_S1_B7_Relative));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B8_Relative"), Trans_MB_S1_B8_Relative));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B9_Relative"), Trans_MB_S1_B9_Relative));//W  

                // The C entries close the relative block. With 9 entries per letter,
                // Trans_MB_S1_C1_Relative sits at position 58 + 18 = 76 and C9 at 84.
                result.Add(new XElement(XName.Get("Trans_MB_S1_C1_Relative"), Trans_MB_S1_C1_Relative));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C2_Relative"), Trans_MB_S1_C2_Relative));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C3_Relative"), Trans_MB_S1_C3_Relative));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C4_Relative"), Trans_MB_S1_C4_Relative));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C5_Relative"), Trans_MB_S1_C5_Relative));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C6_Relative"), Trans_MB_S1_C6_Relative));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C7_Relative"), Trans_MB_S1_C7_Relative));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C8_Relative"), Trans_MB_S1_C8_Relative));//fai  度数表示  
                result.Add(new XElement(XName.Get("Trans_MB_S1_C9_Relative"), Trans_MB_S1_C9_Relative));//fai  度数表示 

                // The absolute block mirrors the relative one letter for letter and index for
                // index. It starts at child position 85, right after the relative entries, so
                // Trans_MB_S1_A1_abs is the 86th child and Trans_MB_S1_C9_abs is the last, at
                // position 111.
                result.Add(new XElement(XName.Get("Trans_MB_S1_A1_abs"), Trans_MB_S1_A1_abs)); //VAR  绝对误差
                result.Add(new XElement(XName.Get("Trans_MB_S1_A2_abs"), Trans_MB_S1_A2_abs));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A3_abs"), Trans_MB_S1_A3_abs));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A4_abs"), Trans_MB_S1_A4_abs));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A5_abs"), Trans_MB_S1_A5_abs));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A6_abs"), Trans_MB_S1_A6_abs));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A7_abs"), Trans_MB_S1_A7_abs));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A8_abs"), Trans_MB_S1_A8_abs));//VAR  
                result.Add(new XElement(XName.Get("Trans_MB_S1_A9_abs"), Trans_MB_S1_A9_abs));//VAR  
                // As in the relative block, the B entries follow the nine A entries directly, so
                // Trans_MB_S1_B1_abs is at 85 + 9 = 94.
                result.Add(new XElement(XName.Get("Trans_MB_S1_B1_abs"), Trans_MB_S1_B1_abs));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B2_abs"), Trans_MB_S1_B2_abs));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B3_abs"), Trans_MB_S1_B3_abs));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B4_abs"), Trans_MB_S1_B4_abs));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B5_abs"), Trans_MB_S1_B5_abs));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B6_abs"), Trans_MB_S1_B6_abs));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B7_abs"), Trans_MB_S1_B7_abs));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B8_abs"), Trans_MB_S1_B8_abs));//W  
                result.Add(new XElement(XName.Get("Trans_MB_S1_B9_abs"), Trans_MB_S1_B9_abs));//W  

                result.Add(new XElement(XName.Get("Trans_MB_S1_C1_abs"), Trans_MB_S1_C1_abs));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C2_abs"), Trans_MB_S1_C2_abs));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C3_abs"), Trans_MB_S1_C3_abs));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C4_abs"), Trans_MB_S1_C4_abs));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C5_abs"), Trans_MB_S1_C5_abs));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C6_abs"), Trans_MB_S1_C6_abs));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C7_abs"), Trans_MB_S1_C7_abs));//fai  度数表示 
                result.Add(new XElement(XName.Get("Trans_MB_S1_C8_abs"), Trans_MB_S1_C8_abs));//fai  度数表示  
                result.Add(new XElement(XName.Get("Trans_MB_S1_C9_abs"), Trans_MB_S1_C9_abs));//fai  度数表示 
                // The returned element is new and has no parent, so the caller can place it inside
                // a larger document or save it directly. A later call builds a fresh tree rather
                // than handing back this one.
                return result;
            }
        }
    }
}
