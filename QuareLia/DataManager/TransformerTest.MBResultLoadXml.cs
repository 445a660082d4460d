/*
 * Reads a magnetic balance result back from XML by walking the direct children of a "Result"
 * element and dispatching on each child's local name, filling the tap fields, the nested reading
 * objects and any stored absolute or relative numbers. Many known names are accepted and skipped,
 * and unrecognised names add a warning to ErrorWarnings instead of stopping the load. A local flag
 * records whether any stored `_abs` or `_Relative` number was present. Only when none was does the
 * method, after the loop, copy the S1 readings into the `_abs` fields and derive every `_Relative`
 * value as a percentage of a reference reading in its group of three. Any exception ends the load
 * with a single warning, and values assigned before it stay in place.
 */
using System;
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Interfaces;
namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_MB_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Fills this result in place from `xElement`, which is expected to be the "Result"
            /// element itself, not its parent. Problems are reported through ErrorWarnings rather
            /// than thrown, so callers must inspect that list to learn whether the load was
            /// complete. Fields whose elements are absent keep whatever values they held before the
            /// call, because nothing is reset first.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                // The expected root name. It also serves as the context label in every warning and
                // in each `Utilities.ParseDouble` call, so the name appears in all messages this
                // method produces.
                string mainNode = "Result";
                // Starts true and is cleared by every `_Relative` or `_abs` case in the switch. It
                // stays true only when the XML carried no stored derived numbers. In that case the
                // block after the loop recomputes all of them from the S1 readings; otherwise the
                // numbers read from the file are kept as they are.
                bool IsXmlValid = true;
                // Everything, including the recomputation after the loop, runs inside this try. A
                // failure at any step therefore produces one warning rather than an exception, and
                // the rest of the children are not read.
                try
                {
                    // This compares the full XName against a name with no namespace. A "Result"
                    // root inside a namespace fails this check, even though the children below are
                    // matched by local name only.
                    if (xElement.Name == mainNode)
                    {
                        // Each sibling is cast straight to XElement. A text, comment or other
                        // non-element node among the children makes the cast throw; the catch then
                        // records the warning and no later child is read. An empty "Result" gives
                        // a null FirstNode, so the loop body never runs and the recomputation
                        // works on the values already held.
                        for (XElement xNode = (XElement)xElement.FirstNode; xNode != null; xNode = (XElement)xNode.NextNode)
                        {
                            // Matching uses the local name only, so namespace prefixes on children
                            // are ignored. If the same name appears twice, the later occurrence
                            // overwrites the earlier one.
                            switch (xNode.Name.LocalName)
                            {
                                // "Testing" is recognised and skipped so that it does not raise
                                // the unknown-element warning in the default case.
                                case "Testing":
                                    break;

                                // The S3 readings, the TestInfo entries and TestSetting are
                                // recognised but not loaded. They fall through to a plain break,
                                // so their presence is accepted silently and changes no field.
                                case "Trans_MB_S3_A1":
                                case "Trans_MB_S3_B1":
                                case "Trans_MB_S3_C1":
                                case "Trans_MB_S3_A2":
                                case "Trans_MB_S3_B2":
                                case "Trans_MB_S3_C2":
                                case "Trans_MB_S3_A3":
                                case "Trans_MB_S3_B3":
                                case "Trans_MB_S3_C3":
                                case "Trans_MB_S3_A4":
                                case "Trans_MB_S3_B4":
                                case "Trans_MB_S3_C4":
                                case "Trans_MB_S3_A5":
                                case "Trans_MB_S3_B5":
                                case "Trans_MB_S3_C5":
                                case "Trans_MB_S3_A6":
                                case "Trans_MB_S3_B6":
                                case "Trans_MB_S3_C6":
                                case "Trans_MB_S3_A7":
                                case "Trans_MB_S3_B7":
                                case "Trans_MB_S3_C7":
                                case "Trans_MB_S3_A8":
                                case "Trans_MB_S3_B8":
                                case "Trans_MB_S3_C8":
                                case "Trans_MB_S3_A9":
                                case "Trans_MB_S3_B9":
                                case "Trans_MB_S3_C9":
                                case "TestInfo.ResultDataList":
                                case "TestInfo.AnalogActualValue":
                                case "TestSetting":
                                    break;

                                // Results
                                case "TapNo":
                                    // The raw element text is stored as-is with no parsing. An
                                    // empty element gives an empty string, not null.
                                    TapNo = xNode.Value;
                                    break;

                                // The value is kept as text, so any numeric formatting in the file
                                // is preserved and no culture-dependent parsing takes place here.
                                case "TapVoltage":
                                    TapVoltage = xNode.Value;
                                    break;

                                case "NextTap":
                                    // `Enum.Parse` is case-sensitive here and throws on a name
                                    // that is not defined in TransNextTap. That throw lands in the
                                    // catch, so one bad NextTap value stops the rest of the
                                    // children from loading.
                                    NextTap = (TransNextTap)Enum.Parse(typeof(TransNextTap), xNode.Value);
                                    break;

                                case "Vcal":
                                    // The reading is stored one level down, so its first child
                                    // node is passed on. The `as` cast yields null when that child
                                    // is not an element, for example plain text. What happens with
                                    // null depends on Vcal's own LoadXml. The Content object must
                                    // already exist, since it is loaded in place rather than
                                    // created here.
                                    Vcal.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                //Absolute
                                case "Trans_MB_S1_A1":
                                    // The S1 readings loaded from here through S1_C9 are the only
                                    // ones that feed the recomputation after the loop. Each is
                                    // handled the same way as Vcal: the first child element is
                                    // passed to the existing object's own LoadXml.
                                    Trans_MB_S1_A1.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_A2":
                                    Trans_MB_S1_A2.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_A3":
                                    Trans_MB_S1_A3.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_A4":
                                    Trans_MB_S1_A4.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_A5":
                                    Trans_MB_S1_A5.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_A6":
                                    Trans_MB_S1_A6.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_A7":
                                    Trans_MB_S1_A7.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_A8":
                                    Trans_MB_S1_A8.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_A9":
                                    Trans_MB_S1_A9.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_B1":
                                    Trans_MB_S1_B1.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_B2":
                                    Trans_MB_S1_B2.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_B3":
                                    Trans_MB_S1_B3.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_B4":
                                    Trans_MB_S1_B4.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_B5":
                                    Trans_MB_S1_B5.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_B6":
                                    Trans_MB_S1_B6.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_B7":
                                    Trans_MB_S1_B7.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_B8":
                                    Trans_MB_S1_B8.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_B9":
                                    Trans_MB_S1_B9.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_C1":
                                    Trans_MB_S1_C1.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_C2":
                                    Trans_MB_S1_C2.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_C3":
                                    Trans_MB_S1_C3.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_C4":
                                    Trans_MB_S1_C4.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_C5":
                                    Trans_MB_S1_C5.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_C6":
                                    Trans_MB_S1_C6.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_C7":
                                    Trans_MB_S1_C7.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_C8":
                                    Trans_MB_S1_C8.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S1_C9":
                                    Trans_MB_S1_C9.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                // The S2 readings are loaded the same way as S1 but take no part
                                // in the `_abs` and `_Relative` derivation below. They keep
                                // exactly what the file holds.
                                case "Trans_MB_S2_A1":
                                    Trans_MB_S2_A1.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_A2":
                                    Trans_MB_S2_A2.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_A3":
                                    Trans_MB_S2_A3.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_A4":
                                    Trans_MB_S2_A4.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_A5":
                                    Trans_MB_S2_A5.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_A6":
                                    Trans_MB_S2_A6.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_A7":
                                    Trans_MB_S2_A7.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_A8":
                                    Trans_MB_S2_A8.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_A9":
                                    Trans_MB_S2_A9.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_B1":
                                    Trans_MB_S2_B1.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_B2":
                                    Trans_MB_S2_B2.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_B3":
                                    Trans_MB_S2_B3.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_B4":
                                    Trans_MB_S2_B4.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_B5":
                                    Trans_MB_S2_B5.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_B6":
                                    Trans_MB_S2_B6.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_B7":
                                    Trans_MB_S2_B7.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_B8":
                                    Trans_MB_S2_B8.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_B9":
                                    Trans_MB_S2_B9.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_C1":
                                    Trans_MB_S2_C1.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_C2":
                                    Trans_MB_S2_C2.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_C3":
                                    Trans_MB_S2_C3.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_C4":
                                    Trans_MB_S2_C4.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_C5":
                                    Trans_MB_S2_C5.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_C6":
                                    Trans_MB_S2_C6.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_C7":
                                    Trans_MB_S2_C7.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_C8":
                                    Trans_MB_S2_C8.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                case "Trans_MB_S2_C9":
                                    Trans_MB_S2_C9.LoadXml(xNode.FirstNode as XElement);
                                    break;

                                //Relative
                                case "Trans_MB_S1_A1_Relative":

                                    // Any stored relative percentage is read as a number.
                                    // `Utilities.ParseDouble` receives ErrorWarnings and the root
                                    // name, so it can report a bad value itself.
                                    Trans_MB_S1_A1_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    // Finding even one stored derived number switches off the
                                    // whole recomputation. A file holding only some `_Relative`
                                    // fields therefore keeps the others at their prior values
                                    // instead of recomputing them.
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A2_Relative":
                                    Trans_MB_S1_A2_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A3_Relative":
                                    Trans_MB_S1_A3_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A4_Relative":
                                    Trans_MB_S1_A4_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A5_Relative":
                                    Trans_MB_S1_A5_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A6_Relative":
                                    Trans_MB_S1_A6_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A7_Relative":
                                    Trans_MB_S1_A7_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A8_Relative":
                                    Trans_MB_S1_A8_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A9_Relative":
                                    Trans_MB_S1_A9_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B1_Relative":
                                    Trans_MB_S1_B1_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B2_Relative":
                                    Trans_MB_S1_B2_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B3_Relative":
                                    Trans_MB_S1_B3_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B4_Relative":
                                    Trans_MB_S1_B4_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B5_Relative":
                                    Trans_MB_S1_B5_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B6_Relative":
                                    Trans_MB_S1_B6_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B7_Relative":
                                    Trans_MB_S1_B7_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B8_Relative":
                                    Trans_MB_S1_B8_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B9_Relative":
                                    Trans_MB_S1_B9_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C1_Relative":
                                    Trans_MB_S1_C1_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C2_Relative":
                                    Trans_MB_S1_C2_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C3_Relative":
                                    Trans_MB_S1_C3_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C4_Relative":
                                    Trans_MB_S1_C4_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C5_Relative":
                                    Trans_MB_S1_C5_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C6_Relative":
                                    Trans_MB_S1_C6_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C7_Relative":
                                    Trans_MB_S1_C7_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C8_Relative":
                                    Trans_MB_S1_C8_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C9_Relative":
                                    Trans_MB_S1_C9_Relative = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                //Absolute
                                case "Trans_MB_S1_A1_abs":
                                    // Stored absolute values are read the same way as the relative
                                    // ones and clear the same flag. Files that contain these keep
                                    // their saved `_abs` and `_Relative` numbers, and the S1
                                    // Content readings are not copied over them.
                                    Trans_MB_S1_A1_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A2_abs":
                                    Trans_MB_S1_A2_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A3_abs":
                                    Trans_MB_S1_A3_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A4_abs":
                                    Trans_MB_S1_A4_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A5_abs":
                                    Trans_MB_S1_A5_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A6_abs":
                                    Trans_MB_S1_A6_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A7_abs":
                                    Trans_MB_S1_A7_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A8_abs":
                                    Trans_MB_S1_A8_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_A9_abs":
                                    Trans_MB_S1_A9_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B1_abs":
                                    Trans_MB_S1_B1_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B2_abs":
                                    Trans_MB_S1_B2_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B3_abs":
                                    Trans_MB_S1_B3_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B4_abs":
                                    Trans_MB_S1_B4_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B5_abs":
                                    Trans_MB_S1_B5_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B6_abs":
                                    Trans_MB_S1_B6_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B7_abs":
                                    Trans_MB_S1_B7_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B8_abs":
                                    Trans_MB_S1_B8_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_B9_abs":
                                    Trans_MB_S1_B9_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C1_abs":
                                    Trans_MB_S1_C1_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C2_abs":
                                    Trans_MB_S1_C2_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C3_abs":
                                    Trans_MB_S1_C3_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C4_abs":
                                    Trans_MB_S1_C4_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C5_abs":
                                    Trans_MB_S1_C5_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C6_abs":
                                    Trans_MB_S1_C6_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C7_abs":
                                    Trans_MB_S1_C7_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C8_abs":
                                    Trans_MB_S1_C8_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                case "Trans_MB_S1_C9_abs":
                                    Trans_MB_S1_C9_abs = Utilities.ParseDouble(xNode, mainNode, ErrorWarnings);
                                    IsXmlValid = false;
                                    break;

                                // A child name not listed above is recorded as a warning with its
                                // path, and the loop continues with the next sibling. The load is
                                // not aborted, so one extra element costs only a warning.
                                default:
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", mainNode, xNode.Name.LocalName, Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // When the root is not "Result", nothing is read. The flag is still true,
                        // however, so the block below runs and derives `_abs` and `_Relative` from
                        // whatever the S1 Content objects already held.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNode, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    }
                    // Reached after the loop, or after the root-name warning. It runs only when no
                    // stored `_abs` or `_Relative` value was met during the loop.
                    if (IsXmlValid)
                    {
                        // Snapshots the current value of each S1 reading into its plain `_abs`
                        // field. These snapshots are the inputs to the percentage formulas that
                        // follow.
                        Trans_MB_S1_A1_abs = Trans_MB_S1_A1.Value;
                        Trans_MB_S1_A2_abs = Trans_MB_S1_A2.Value;
                        Trans_MB_S1_A3_abs = Trans_MB_S1_A3.Value;
                        Trans_MB_S1_A4_abs = Trans_MB_S1_A4.Value;
                        Trans_MB_S1_A5_abs = Trans_MB_S1_A5.Value;
                        Trans_MB_S1_A6_abs = Trans_MB_S1_A6.Value;
                        Trans_MB_S1_A7_abs = Trans_MB_S1_A7.Value;
                        Trans_MB_S1_A8_abs = Trans_MB_S1_A8.Value;
                        Trans_MB_S1_A9_abs = Trans_MB_S1_A9.Value;
                        Trans_MB_S1_B1_abs = Trans_MB_S1_B1.Value;
                        Trans_MB_S1_B2_abs = Trans_MB_S1_B2.Value;
                        Trans_MB_S1_B3_abs = Trans_MB_S1_B3.Value;
                        Trans_MB_S1_B4_abs = Trans_MB_S1_B4.Value;
                        Trans_MB_S1_B5_abs = Trans_MB_S1_B5.Value;
                        Trans_MB_S1_B6_abs = Trans_MB_S1_B6.Value;
                        Trans_MB_S1_B7_abs = Trans_MB_S1_B7.Value;
                        Trans_MB_S1_B8_abs = Trans_MB_S1_B8.Value;
                        Trans_MB_S1_B9_abs = Trans_MB_S1_B9.Value;
                        Trans_MB_S1_C1_abs = Trans_MB_S1_C1.Value;
                        Trans_MB_S1_C2_abs = Trans_MB_S1_C2.Value;
                        Trans_MB_S1_C3_abs = Trans_MB_S1_C3.Value;
                        Trans_MB_S1_C4_abs = Trans_MB_S1_C4.Value;
                        Trans_MB_S1_C5_abs = Trans_MB_S1_C5.Value;
                        Trans_MB_S1_C6_abs = Trans_MB_S1_C6.Value;
                        Trans_MB_S1_C7_abs = Trans_MB_S1_C7.Value;
                        Trans_MB_S1_C8_abs = Trans_MB_S1_C8.Value;
                        Trans_MB_S1_C9_abs = Trans_MB_S1_C9.Value;
                        // Relative value calculation
                        Trans_MB_S1_A1_Relative = 100;
                        // The A group is split into three triples, A1–A3, A4–A6 and A7–A9. The
                        // first member of each triple is the reference, set to 100. Others are
                        // `own * 100 / reference`; for example, with A1_abs = 50 and A2_abs = 25,
                        // A2 becomes 25 * 100 / 50 = 50.
                        Trans_MB_S1_A2_Relative = Trans_MB_S1_A2_abs * 100 / Trans_MB_S1_A1_abs;
                        Trans_MB_S1_A3_Relative = Trans_MB_S1_A3_abs * 100 / Trans_MB_S1_A1_abs;
                        // A4 is the reference of the second A triple, so A5 and A6 are divided by
                        // A4_abs. If A4_abs is 40 and A6_abs is 50, A6 comes out as 125, showing
                        // that values above 100 are possible.
                        Trans_MB_S1_A4_Relative = 100;
                        Trans_MB_S1_A5_Relative = Trans_MB_S1_A5_abs * 100 / Trans_MB_S1_A4_abs;
                        Trans_MB_S1_A6_Relative = Trans_MB_S1_A6_abs * 100 / Trans_MB_S1_A4_abs;
                        // A7 is the reference of the last A triple. There is no special handling
                        // here when a reference reading is zero.
                        Trans_MB_S1_A7_Relative = 100;
                        Trans_MB_S1_A8_Relative = Trans_MB_S1_A8_abs * 100 / Trans_MB_S1_A7_abs;
                        Trans_MB_S1_A9_Relative = Trans_MB_S1_A9_abs * 100 / Trans_MB_S1_A7_abs;

                        // In the B group the middle member of each triple is the reference: B2 for
                        // B1–B3, B5 for B4–B6 and B8 for B7–B9. For example, B1_abs = 30 and
                        // B2_abs = 60 gives B1 = 30 * 100 / 60 = 50.
                        Trans_MB_S1_B1_Relative = Trans_MB_S1_B1_abs * 100 / Trans_MB_S1_B2_abs;
                        // B2 is fixed at 100 rather than computed. This keeps it exact even when
                        // B2_abs is zero, though B1 and B3 still divide by that zero.
                        Trans_MB_S1_B2_Relative = 100;
                        Trans_MB_S1_B3_Relative = Trans_MB_S1_B3_abs * 100 / Trans_MB_S1_B2_abs;
                        Trans_MB_S1_B4_Relative = Trans_MB_S1_B4_abs * 100 / Trans_MB_S1_B5_abs;
                        Trans_MB_S1_B5_Relative = 100;
                        Trans_MB_S1_B6_Relative = Trans_MB_S1_B6_abs * 100 / Trans_MB_S1_B5_abs;
                        Trans_MB_S1_B7_Relative = Trans_MB_S1_B7_abs * 100 / Trans_MB_S1_B8_abs;
                        Trans_MB_S1_B8_Relative = 100;
                        Trans_MB_S1_B9_Relative = Trans_MB_S1_B9_abs * 100 / Trans_MB_S1_B8_abs;

                        // In the C group the last member of each triple is the reference: C3, C6
                        // and C9. For example, C1_abs = 12 and C3_abs = 48 gives C1 = 12 * 100 /
                        // 48 = 25.
                        Trans_MB_S1_C1_Relative = Trans_MB_S1_C1_abs * 100 / Trans_MB_S1_C3_abs;
                        Trans_MB_S1_C2_Relative = Trans_MB_S1_C2_abs * 100 / Trans_MB_S1_C3_abs;
                        // C3 is set to 100 after C1 and C2 have been computed from C3_abs. The
                        // order does not matter, because the formulas read only `_abs` fields,
                        // never `_Relative` ones.
                        Trans_MB_S1_C3_Relative = 100;
                        Trans_MB_S1_C4_Relative = Trans_MB_S1_C4_abs * 100 / Trans_MB_S1_C6_abs;
                        Trans_MB_S1_C5_Relative = Trans_MB_S1_C5_abs * 100 / Trans_MB_S1_C6_abs;
                        Trans_MB_S1_C6_Relative = 100;
                        Trans_MB_S1_C7_Relative = Trans_MB_S1_C7_abs * 100 / Trans_MB_S1_C9_abs;
                        Trans_MB_S1_C8_Relative = Trans_MB_S1_C8_abs * 100 / Trans_MB_S1_C9_abs;
                        // C9 closes the last C triple. After this line every S1 `_Relative` field
                        // holds either 100 for its reference or a percentage of that reference.
                        Trans_MB_S1_C9_Relative = 100;
                    }
                }
                catch
                {
                    // A single catch covers parsing, casting and calculation failures alike. It
                    // reports the root element, not the child that failed. Fields set before the
                    // failure keep their new values, so the object can be left partly loaded.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNode, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
        }
    }
}
