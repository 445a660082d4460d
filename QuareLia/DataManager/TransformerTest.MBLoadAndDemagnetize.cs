/*
 * Restores a magnetic balance test's settings from an XML element, and defines a demagnetize
 * settings class and a per-tap result class that share the same data references. Both LoadXml
 * methods walk the child elements in document order and dispatch on each local name. A child
 * either fills an existing Content in place through LoadXmlParse, or is parsed into a property
 * through Enum.Parse, bool.Parse or the Utilities helpers. Unknown names become warnings in
 * ErrorWarnings and loading continues, while any exception stops the load and leaves a single
 * "Invalid element" warning. The demagnetize class must be constructed, which creates its Content
 * objects, before LoadXml or GetXml can use them. Its copies share XRioData, HardwareData and
 * GlobalSetting by reference but get their own clones of TestObject, ITest and StateTime.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using static QuareLia.DataManager.TransformerTest;

namespace QuareLia.DataManager
{
    #region Transformer_MagneticBalance

    public partial class TransformerTest
    {
        public partial class Transformer_MagneticBalance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Methods

            /// <summary>
            /// Load the parameters from the specified XML elemen
            /// 
            /// 
            /// </summary>
            /// <param name="xElement"></param>
            public void LoadXml(XElement xElement)
            {
                // rootName is both the element name that must match and the section label given to
                // every ErrorWarning and parse helper, so problems from this loader are tagged
                // with "MagneticBalance".
                const string rootName = "MagneticBalance";
                // Any exception inside the loop jumps to the catch at the end, for example an enum
                // text Enum.Parse does not know or a null Content. Children after the failing one
                // are then never read, and the properties set before it keep their new values, so
                // a failed load can leave the object partly updated.
                try
                {
                    // The string converts to an XName with no namespace, so a root element that
                    // carries a namespace fails this test and goes to the else branch. A null
                    // xElement throws here and is handled by the catch.
                    if (xElement.Name == rootName)
                    {
                        // Every sibling node is cast to XElement, so a comment or text node
                        // between children throws InvalidCastException and ends the load through
                        // the catch. An element with no child nodes yields a null FirstNode, and
                        // the loop body never runs.
                        for (var subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                        {
                            // Only the local name is compared, so a child matches its case
                            // whatever namespace it is in.
                            switch (subElement.Name.LocalName)
                            {
                                // These names, which include all of the Relative names, every S3
                                // name and the three Binary names, are accepted without a warning,
                                // but nothing is read from them, so the object keeps whatever
                                // values it already holds for them.
                                case "Vcalc_1":
                                case "Trans_MB_S1_A1_Relative":
                                case "Trans_MB_S1_A2_Relative":
                                case "Trans_MB_S1_A3_Relative":
                                case "Trans_MB_S1_A4_Relative":
                                case "Trans_MB_S1_A5_Relative":
                                case "Trans_MB_S1_A6_Relative":
                                case "Trans_MB_S1_A7_Relative":
                                case "Trans_MB_S1_A8_Relative":
                                case "Trans_MB_S1_A9_Relative":
                                case "Trans_MB_S1_B1_Relative":
                                case "Trans_MB_S1_B2_Relative":
                                case "Trans_MB_S1_B3_Relative":
                                case "Trans_MB_S1_B4_Relative":
                                case "Trans_MB_S1_B5_Relative":
                                case "Trans_MB_S1_B6_Relative":
                                case "Trans_MB_S1_B7_Relative":
                                case "Trans_MB_S1_B8_Relative":
                                case "Trans_MB_S1_B9_Relative":
                                case "Trans_MB_S1_C1_Relative":
                                case "Trans_MB_S1_C2_Relative":
                                case "Trans_MB_S1_C3_Relative":
                                case "Trans_MB_S1_C4_Relative":
                                case "Trans_MB_S1_C5_Relative":
                                case "Trans_MB_S1_C6_Relative":
                                case "Trans_MB_S1_C7_Relative":
                                case "Trans_MB_S1_C8_Relative":
                                case "Trans_MB_S1_C9_Relative":
                                case "Trans_MB_S3_A1":
                                case "Trans_MB_S3_A2":
                                case "Trans_MB_S3_A3":
                                case "Trans_MB_S3_A4":
                                case "Trans_MB_S3_A5":
                                case "Trans_MB_S3_A6":
                                case "Trans_MB_S3_A7":
                                case "Trans_MB_S3_A8":
                                case "Trans_MB_S3_A9":
                                case "Trans_MB_S3_B1":
                                case "Trans_MB_S3_B2":
                                case "Trans_MB_S3_B3":
                                case "Trans_MB_S3_B4":
                                case "Trans_MB_S3_B5":
                                case "Trans_MB_S3_B6":
                                case "Trans_MB_S3_B7":
                                case "Trans_MB_S3_B8":
                                case "Trans_MB_S3_B9":
                                case "Trans_MB_S3_C1":
                                case "Trans_MB_S3_C2":
                                case "Trans_MB_S3_C3":
                                case "Trans_MB_S3_C4":
                                case "Trans_MB_S3_C5":
                                case "Trans_MB_S3_C6":
                                case "Trans_MB_S3_C7":
                                case "Trans_MB_S3_C8":
                                case "Trans_MB_S3_C9":
                                case "Binary_1st":
                                case "Binary_2nd":
                                case "Binary_3rd":
                                    break;
                                // This Enum.Parse overload is case-sensitive and throws on empty
                                // or unknown text, which aborts the rest of the load. A numeric
                                // string is accepted even when no member has that value.
                                case "SupplyDirection":
                                    SupplyDirection = (TransSupplyDirection)Enum.Parse(typeof(TransSupplyDirection), subElement.Value);
                                    break;
                                case "TapPosition":
                                    // Unlike the enum and bool.Parse cases, the double is read
                                    // through Utilities.ParseDouble, which is given the element
                                    // together with the section name and this object's warning
                                    // list.
                                    TapPosition = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Vtest":
                                    // Vtest is filled in place, so it must already exist. A null
                                    // Vtest throws NullReferenceException, which is caught below
                                    // and stops the load.
                                    Vtest.LoadXmlParse(subElement);
                                    break;
                                case "StateTime":
                                    // StateTime is loaded in place like Vtest and is subject to
                                    // the same rule that it must already exist.
                                    StateTime.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A1":
                                    // Each S1, S2 and Dev name loads into the Content property
                                    // with exactly that name. Each block covers phases A, B and C;
                                    // S1 and S2 have nine entries per phase and Dev has three.
                                    Trans_MB_S1_A1.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A2":
                                    Trans_MB_S1_A2.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A3":
                                    Trans_MB_S1_A3.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A4":
                                    Trans_MB_S1_A4.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A5":
                                    Trans_MB_S1_A5.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A6":
                                    Trans_MB_S1_A6.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A7":
                                    Trans_MB_S1_A7.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A8":
                                    Trans_MB_S1_A8.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A9":
                                    Trans_MB_S1_A9.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_B1":
                                    Trans_MB_S1_B1.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_B2":
                                    Trans_MB_S1_B2.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_B3":
                                    Trans_MB_S1_B3.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_B4":
                                    Trans_MB_S1_B4.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_B5":
                                    Trans_MB_S1_B5.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_B6":
                                    Trans_MB_S1_B6.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_B7":
                                    Trans_MB_S1_B7.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_B8":
                                    Trans_MB_S1_B8.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_B9":
                                    Trans_MB_S1_B9.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_C1":
                                    Trans_MB_S1_C1.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_C2":
                                    Trans_MB_S1_C2.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_C3":
                                    Trans_MB_S1_C3.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_C4":
                                    Trans_MB_S1_C4.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_C5":
                                    Trans_MB_S1_C5.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_C6":
                                    Trans_MB_S1_C6.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_C7":
                                    Trans_MB_S1_C7.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_C8":
                                    Trans_MB_S1_C8.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_C9":
                                    Trans_MB_S1_C9.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_A1":
                                    // Unlike S1, the S2 names have no Relative or abs entries in
                                    // this switch, so only these Content values are restored for
                                    // S2.
                                    Trans_MB_S2_A1.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_A2":
                                    Trans_MB_S2_A2.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_A3":
                                    Trans_MB_S2_A3.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_A4":
                                    Trans_MB_S2_A4.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_A5":
                                    Trans_MB_S2_A5.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_A6":
                                    Trans_MB_S2_A6.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_A7":
                                    Trans_MB_S2_A7.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_A8":
                                    Trans_MB_S2_A8.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_A9":
                                    Trans_MB_S2_A9.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_B1":
                                    Trans_MB_S2_B1.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_B2":
                                    Trans_MB_S2_B2.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_B3":
                                    Trans_MB_S2_B3.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_B4":
                                    Trans_MB_S2_B4.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_B5":
                                    Trans_MB_S2_B5.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_B6":
                                    Trans_MB_S2_B6.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_B7":
                                    Trans_MB_S2_B7.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_B8":
                                    Trans_MB_S2_B8.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_B9":
                                    Trans_MB_S2_B9.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_C1":
                                    Trans_MB_S2_C1.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_C2":
                                    Trans_MB_S2_C2.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_C3":
                                    Trans_MB_S2_C3.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_C4":
                                    Trans_MB_S2_C4.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_C5":
                                    Trans_MB_S2_C5.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_C6":
                                    Trans_MB_S2_C6.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_C7":
                                    Trans_MB_S2_C7.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_C8":
                                    Trans_MB_S2_C8.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S2_C9":
                                    Trans_MB_S2_C9.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_Dev_A1":
                                    // The Dev entries run only from 1 to 3 per phase, so a child
                                    // named Trans_MB_Dev_A4, for example, falls through to the
                                    // default case and becomes an "Unknown element" warning.
                                    Trans_MB_Dev_A1.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_Dev_A2":
                                    Trans_MB_Dev_A2.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_Dev_A3":
                                    Trans_MB_Dev_A3.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_Dev_B1":
                                    Trans_MB_Dev_B1.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_Dev_B2":
                                    Trans_MB_Dev_B2.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_Dev_B3":
                                    Trans_MB_Dev_B3.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_Dev_C1":
                                    Trans_MB_Dev_C1.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_Dev_C2":
                                    Trans_MB_Dev_C2.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_Dev_C3":
                                    Trans_MB_Dev_C3.LoadXmlParse(subElement);
                                    break;
                                case "Trans_MB_S1_A1_abs":
                                    // The abs values are plain doubles parsed by
                                    // Utilities.ParseDouble rather than Content objects, and they
                                    // exist only for S1, A1 through C9.
                                    Trans_MB_S1_A1_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_A2_abs":
                                    Trans_MB_S1_A2_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_A3_abs":
                                    Trans_MB_S1_A3_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_A4_abs":
                                    Trans_MB_S1_A4_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_A5_abs":
                                    Trans_MB_S1_A5_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_A6_abs":
                                    Trans_MB_S1_A6_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_A7_abs":
                                    Trans_MB_S1_A7_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_A8_abs":
                                    Trans_MB_S1_A8_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_A9_abs":
                                    Trans_MB_S1_A9_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_B1_abs":
                                    Trans_MB_S1_B1_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_B2_abs":
                                    Trans_MB_S1_B2_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_B3_abs":
                                    Trans_MB_S1_B3_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_B4_abs":
                                    Trans_MB_S1_B4_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_B5_abs":
                                    Trans_MB_S1_B5_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_B6_abs":
                                    Trans_MB_S1_B6_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_B7_abs":
                                    Trans_MB_S1_B7_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_B8_abs":
                                    Trans_MB_S1_B8_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_B9_abs":
                                    Trans_MB_S1_B9_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_C1_abs":
                                    Trans_MB_S1_C1_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_C2_abs":
                                    Trans_MB_S1_C2_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_C3_abs":
                                    Trans_MB_S1_C3_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_C4_abs":
                                    Trans_MB_S1_C4_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_C5_abs":
                                    Trans_MB_S1_C5_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_C6_abs":
                                    Trans_MB_S1_C6_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_C7_abs":
                                    Trans_MB_S1_C7_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_C8_abs":
                                    Trans_MB_S1_C8_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Trans_MB_S1_C9_abs":
                                    Trans_MB_S1_C9_abs = Utilities.ParseDouble(subElement, rootName, ErrorWarnings);
                                    break;
                                case "SelectionPhase":
                                    // SelectionPhase is parsed with the same case-sensitive
                                    // Enum.Parse, so a bad value here also aborts the load.
                                    SelectionPhase = (TransMBSelectionPhase)Enum.Parse(typeof(TransMBSelectionPhase), subElement.Value);
                                    break;
                                case "DisplayValue":
                                    // The exact text "Absoulute" is mapped to
                                    // TransMBDisplayValue.Absolute before Enum.Parse is tried,
                                    // because Enum.Parse would throw on it. Any other text,
                                    // including "Absolute", goes through Enum.Parse.
                                    DisplayValue = subElement.Value == "Absoulute"
                                        ? TransMBDisplayValue.Absolute
                                        : (TransMBDisplayValue)Enum.Parse(typeof(TransMBDisplayValue), subElement.Value);
                                    break;
                                case "Report":
                                    Report = (Trans_Report)Enum.Parse(typeof(Trans_Report), subElement.Value);
                                    break;

                                case "Trans_dt_EqualTap_MB":
                                    // bool.Parse accepts only "True" or "False", in any letter
                                    // case and with surrounding white space. Any other text throws
                                    // FormatException and stops the load. W2_visible and
                                    // Dev_visible below go through Utilities.ParseBool instead.
                                    Trans_dt_EqualTap_MB = bool.Parse(subElement.Value);
                                    break;
                                case "Trans_dt_WithoutAngle":
                                    Trans_dt_WithoutAngle = bool.Parse(subElement.Value);
                                    break;
                                case "InsertTapMode":
                                    // InsertTapMode is loaded from the first child of this
                                    // element, not from the element itself, so the XML nests one
                                    // more level here. An empty element passes null, and a leading
                                    // text node makes the cast throw.
                                    InsertTapMode.LoadXml((XElement)subElement.FirstNode);
                                    break;
                                case "W2_visible":
                                    // The bool is read with the same Utilities.ParseBool helper
                                    // used for Dev_visible and DontChangeHardwareSettings.
                                    W2_visible = Utilities.ParseBool(subElement, rootName, ErrorWarnings);
                                    break;
                                case "Dev_visible":
                                    Dev_visible = Utilities.ParseBool(subElement, rootName, ErrorWarnings);
                                    break;
                                case "dt_Trans_MB":
                                    {
                                        // The current rows are handed to Utilities.DisposeClear
                                        // before any stored result is read, so the rows loaded
                                        // from this element follow whatever that call leaves in
                                        // the table.
                                        Utilities.DisposeClear(dt_Trans_MB.Rows);
                                        // Only direct children named Result with no namespace are
                                        // read. Other children of dt_Trans_MB are skipped without
                                        // a warning, and ToList gives the indexed list the loop
                                        // below needs.
                                        var subElement2 = subElement.Elements(XName.Get("Result")).ToList();
                                        for (var i = 0; i < subElement2.Count; i++)
                                        {
                                            // Each result is built with this object's own
                                            // XRioData, HardwareData, GlobalSetting and TestObject
                                            // references and an empty string, and it then loads
                                            // its own values from its Result element.
                                            var result = new Transformer_MB_Result(XRioData, HardwareData, GlobalSetting, TestObject, "");
                                            result.LoadXml(subElement2[i]);
                                            // i is the result's position among the Result
                                            // children, not among all child nodes; for example,
                                            // the third Result element is added with index 2.
                                            Trans_MB_Add(result, i);
                                        }
                                    }
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(subElement, rootName, ErrorWarnings);
                                    break;
                                // An unrecognised child adds one warning that carries its own name
                                // and path, and the loop carries on with the next sibling.
                                default:
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", rootName, subElement.Name.LocalName, Utilities.GetPath(subElement), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // When the root name does not match, nothing is read and a single warning
                        // records the element's actual local name and path.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", rootName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    // Every exception is swallowed here, and the warning names the root element,
                    // not the child that failed. With a null xElement the name and path are empty
                    // strings. If ErrorWarnings itself is null, this Add throws out of the method.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", rootName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }

            #endregion
        }

        #endregion

        #region Transformer_Demagnetize
        /// <summary>
        /// Holds the settings of a demagnetize test, namely phase selection, side, phase, test
        /// method, ITest and StateTime, with a deep-copy constructor, disposal, error gathering and
        /// an XML round trip in which GetXml writes the element names that LoadXml reads back.
        /// </summary>
        public class Transformer_Demagnetize : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Properties



            /// <summary>
            /// the errors and warning list
            /// </summary>
            [EditTable_NotVisible()]
            public List<ErrorWarning> ErrorWarnings { get; set; }

            /// <summary>
            /// XRioData, HardwareData and GlobalSetting are shared: the copy constructor copies the
            /// references, and Dispose sets them to null without disposing the objects they point
            /// to.
            /// </summary>
            [EditTable_NotVisible]
            public XRioDataContainer XRioData { get; set; }

            [EditTable_NotVisible]
            public HardwareConfiguration HardwareData { get; set; }

            [EditTable_NotVisible]
            public GlobalSetting GlobalSetting { get; set; }

            /// <summary>
            /// TestObject is cloned by the copy constructor, so each copy holds its own instance.
            /// Dispose leaves this property untouched.
            /// </summary>
            [EditTable_NotVisible]
            public Transformer_TestObject TestObject { get; set; }

            /// <summary>
            /// Set to LL by the constructor and written to XML as the enum member name, which
            /// Enum.Parse in LoadXml reads back.
            /// </summary>
            public TransDemagnetizePhaseSelection PhaseSelection { get; set; }

            public SideOfTransformer TransDemag_Side { get; set; }

            public TestMethod TransTestMethod { get; set; }

            public TransSelectionPhases TransDemag_Phase { get; set; }

            /// <summary>
            /// Created by the constructor, replaced by a clone of the source's value in the copy
            /// constructor, and disposed and set to null by Dispose, so it is null only after
            /// disposal.
            /// </summary>
            public Content ITest { get; set; }

            public Content StateTime { get; set; }

            /// <summary>
            /// Defaults to false. It is written by GetXml and read back with Utilities.ParseBool.
            /// </summary>
            public bool DontChangeHardwareSettings { get; set; }

            #endregion

            #region Constructors
            /// <summary>
            /// The four references are stored as given, without null checks. They must be assigned
            /// before the Content objects are built, because those constructors read the
            /// GlobalSetting and XRioData properties.
            /// </summary>
            public Transformer_Demagnetize(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Transformer_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();

                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                this.PhaseSelection = TransDemagnetizePhaseSelection.LL;
                this.TransDemag_Side = SideOfTransformer.S1;
                this.TransDemag_Phase = TransSelectionPhases.A;
                this.TransTestMethod = TestMethod.ThreePhase;

                // This reads the GlobalSetting and XRioData properties assigned above; moving it
                // before those assignments would pass null into the Content.
                ITest = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 5, 10, 0, false, "na", "na");
                // StateTime is built in the same way as ITest, with the same pair of "na" texts,
                // but it uses the time format and the Constants.DoubleMax and Constants.DoubleMin
                // values.
                StateTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 20, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na");
                DontChangeHardwareSettings = false;
            }
            #endregion

            #region Constructor with parameter (copy constructor)
            /// <summary>
            /// Copy a test case parameters with a deep copy
            /// </summary>
            /// <param name="other"></param>
            public Transformer_Demagnetize(Transformer_Demagnetize other)
            {
                // The source's warnings are copied through Utilities.Clone, so the copy's warning
                // list is a separate list from other's.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                // other.TestObject must not be null, or this line throws NullReferenceException
                // before the rest of the copy is made.
                TestObject = (Transformer_TestObject)other.TestObject.Clone();
                PhaseSelection = other.PhaseSelection;
                TransDemag_Side = other.TransDemag_Side;
                TransDemag_Phase = other.TransDemag_Phase;
                TransTestMethod = other.TransTestMethod;
                // In a freshly constructed object ITest and StateTime are still null, so these
                // null-conditional Dispose calls do nothing, and the clones from other become the
                // values.
                ITest?.Dispose();
                // other.ITest and other.StateTime must be non-null; copying an object that has
                // already been disposed throws here.
                ITest = other.ITest.Clone();
                StateTime?.Dispose();
                StateTime = other.StateTime.Clone();
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }
            #endregion

            /// <summary>
            /// Clear the info out settings.
            /// If not called another measure after inserting the settings will show errors from before
            /// </summary>
            public void ClearErrors()
            {
                // The null-conditional calls let this run safely after Dispose has set the list
                // and the Content objects to null.
                ErrorWarnings?.Clear();
                ITest?.ClearErrors();
                StateTime?.ClearErrors();
            }

            #region Clone
            public object Clone()
            {
                // Returns a deep copy through the copy constructor, typed as object, so callers
                // must cast it back to Transformer_Demagnetize.
                return new Transformer_Demagnetize(this);
            }

            #endregion

            #region Dispose
            /// <summary>
            /// Releases the resources of the class Transformer Demagnetize
            /// </summary>
            public void Dispose()
            {
                // The shared references are dropped without being disposed, while the owned ITest
                // and StateTime are disposed. A second call is harmless because of the null
                // checks, and any exception is swallowed.
                try
                {
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;

                    ITest?.Dispose();
                    ITest = null;
                    StateTime?.Dispose();
                    StateTime = null;
                }
                catch { }
            }
            #endregion

            #region GetErrors
            /// <summary>
            /// Get a list of errors and warnings
            /// </summary>
            /// <returns></returns>
            public List<ErrorWarning> GetErrors()
            {
                // The result is a new list, so callers can change it without touching
                // ErrorWarnings. After Dispose, ErrorWarnings is null and the List constructor
                // throws ArgumentNullException.
                var result = new List<ErrorWarning>(ErrorWarnings);
                // The Content errors are appended after this object's own warnings; with two own
                // warnings and one from ITest, for example, the list is built as two warnings
                // followed by one.
                result.AddRange(ITest.GetErrors());
                result.AddRange(StateTime.GetErrors());
                return result;
            }
            #endregion

            #region GetXml

            /// <summary>
            /// Exports the properties of this class as an Xml Element
            /// </summary>
            /// <returns></returns>
            public XElement GetXml(bool forReport = false)
            {
                // Each Content is wrapped in an element named like its property, which is the same
                // element LoadXml hands to LoadXmlParse. Enum values are written with ToString as
                // member names, and the bool is written as "true" or "false".
                var resultXml = new XElement(XName.Get("Demagnetize"));
                // forReport is passed on only to the Content serializers; the enum and bool
                // elements below are written the same way in both modes.
                resultXml.Add(new XElement(XName.Get("ITest"), ITest.GetXml(forReport)));
                resultXml.Add(new XElement(XName.Get("StateTime"), StateTime.GetXml(forReport)));
                resultXml.Add(new XElement(XName.Get("PhaseSelection"), PhaseSelection));
                resultXml.Add(new XElement(XName.Get("TransDemag_Side"), TransDemag_Side));
                resultXml.Add(new XElement(XName.Get("TransDemag_Phase"), TransDemag_Phase));
                resultXml.Add(new XElement(XName.Get("TransTestMethod"), TransTestMethod));
                resultXml.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                return resultXml;
            }
            #endregion

            #region LoadXml
            /// <summary>
            /// Restore this class from an XML element
            /// </summary>
            /// <param name="xElement"></param>
            public void LoadXml(XElement xElement)
            {
                // The same loading rules apply as in the magnetic balance loader: names are
                // matched on their local name, unknown children add a warning, and the first
                // exception ends the load with an "Invalid element" warning.
                const string rootName = "Demagnetize";
                try
                {
                    if (xElement.Name == rootName)
                    {
                        // Non-element child nodes make this cast throw, which stops the load
                        // through the catch, exactly as in the magnetic balance loader.
                        for (var subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                        {
                            switch (subElement.Name.LocalName)
                            {
                                // A child named VTest is loaded into ITest, exactly like a child
                                // named ITest.
                                case "VTest":
                                case "ITest":
                                    ITest.LoadXmlParse(subElement);
                                    break;
                                case "StateTime":
                                    StateTime.LoadXmlParse(subElement);
                                    break;
                                case "PhaseSelection":
                                    // The names that GetXml writes parse back here. Case-changed
                                    // or unknown text throws and ends the load.
                                    PhaseSelection = (TransDemagnetizePhaseSelection)Enum.Parse(typeof(TransDemagnetizePhaseSelection), subElement.Value);
                                    break;
                                case "TransDemag_Side":
                                    TransDemag_Side = (SideOfTransformer)Enum.Parse(typeof(SideOfTransformer), subElement.Value);
                                    break;
                                case "TransDemag_Phase":
                                    TransDemag_Phase = (TransSelectionPhases)Enum.Parse(typeof(TransSelectionPhases), subElement.Value);
                                    break;
                                case "TransTestMethod":
                                    TransTestMethod = (TestMethod)Enum.Parse(typeof(TestMethod), subElement.Value);
                                    break;
                                case "DontChangeHardwareSettings":
                                    // Unlike the enum properties, this bool goes through
                                    // Utilities.ParseBool, which is given the section name and the
                                    // warning list.
                                    DontChangeHardwareSettings = Utilities.ParseBool(subElement, rootName, ErrorWarnings);
                                    break;
                                default:
                                    // An unrecognised child adds a warning with its own name and
                                    // path, and the remaining siblings are still read.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", rootName, subElement.Name.LocalName, Utilities.GetPath(subElement), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // When the root is not named Demagnetize, nothing is changed and one
                        // warning records the element that was received.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", rootName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    // A null xElement ends up here because reading its Name throws. The warning
                    // then carries empty strings for the name and path.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", rootName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            #endregion
        }
        #endregion

        #region Transformer_UK_Result

        public partial class Transformer_UK_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Properties



            /// <summary>
            /// the errors and warning list
            /// </summary>
            [EditTable_NotVisible()]
            public List<ErrorWarning> ErrorWarnings { get; set; }

            [EditTable_NotVisible]
            public XRioDataContainer XRioData { get; set; }

            [EditTable_NotVisible]
            public HardwareConfiguration HardwareData { get; set; }

            [EditTable_NotVisible]
            public GlobalSetting GlobalSetting { get; set; }

            /// <summary>
            /// TapNo is a plain string rather than a Content, unlike the measured and calculated
            /// values that follow.
            /// </summary>
            public string TapNo { get; set; }

            public Content Phase { get; set; }

            public Content Frequency { get; set; }

            public Content UkNom { get; set; }

            public Content BasePower { get; set; }

            public Content BaseVoltage { get; set; }

            public Content Iact { get; set; }
            public Content Vmeas { get; set; }
            public Content Vphase { get; set; }
            public Content Rk { get; set; }
            public Content Xk { get; set; }

            public Content Zk { get; set; }

            public Content Ukcalc { get; set; }

            public Content UkcalcPh { get; set; }

            public Content Ukcalcref { get; set; }

            public Content Ukdev { get; set; }

            /// <summary>
            /// NextTap is the only enum-typed setting in this result class; all the other values
            /// apart from TapNo are Content objects.
            /// </summary>
            public TransNextTap NextTap { get; set; }

            #endregion
        }
        #endregion
    }
}
