/*
 * Holds one result selector and five Content values (a time and four plain numbers), and converts
 * them to XML and back. GetXml writes a SaveAndLoadCalculated element with one wrapper child per
 * member, and each Content wrapper holds that Content's own XML. LoadXml walks the children of
 * such an element and hands each wrapper's first child to the matching Content. Problems found
 * while loading are not thrown but kept as warnings in ErrorWarnings, which GetErrors copies out
 * and ClearErrors empties. Clone goes through the copy constructor, which fills the new holder
 * from Clone calls on the source's Contents, and Dispose releases the Contents and drops the
 * warning list.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using System.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class SaveAndLoadCalculated : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region ..::: Public Values Section :::..

        #region ** Errors and Warnings **
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion

        public CalculatedTypes Calculated { get; set; }
        public QuareLia.Arithmetic.Content Time { get; set; }
        public QuareLia.Arithmetic.Content ValueFinal { get; set; }
        public QuareLia.Arithmetic.Content ValueSlope { get; set; }
        public QuareLia.Arithmetic.Content ValueSig1 { get; set; }
        public QuareLia.Arithmetic.Content ValueSig2 { get; set; }

        #endregion

        #region ..::: Private Values Section :::..

        #endregion

        #region ..::: IXmlProvider Implementation :::..

        #region ** IXmlProvider Implementation **
        public XElement GetXml(bool forReport = false)
        {
            XElement myXML = new XElement(XName.Get("SaveAndLoadCalculated"));

            // The enum is written as its name, for example Calculated_01, which is the form
            // Enum.Parse expects when LoadXml reads it back.
            myXML.Add(new XElement(XName.Get("Calculated"), Calculated));
            // Each Content's XML is nested one level down inside its wrapper element, which is why
            // LoadXml passes child.FirstNode rather than the wrapper itself.
            myXML.Add(new XElement(XName.Get("Time"), Time.GetXml()));
            myXML.Add(new XElement(XName.Get("ValueFinal"), ValueFinal.GetXml()));
            myXML.Add(new XElement(XName.Get("ValueSlope"), ValueSlope.GetXml()));
            myXML.Add(new XElement(XName.Get("ValueSig1"), ValueSig1.GetXml()));
            myXML.Add(new XElement(XName.Get("ValueSig2"), ValueSig2.GetXml()));

            return myXML;
        }
        public void LoadXml(XElement xElement)
        {
            string className = "SaveAndLoadCalculated";
            try
            {
                // The string converts to an XName with no namespace, so a root in any namespace
                // fails this test. A null xElement throws on the Name access and lands in the
                // catch. Either way one Invalid element warning is added and nothing is loaded.
                if (xElement.Name == className)
                {
                    // Children are accepted in any order. The cast to XElement throws on a comment
                    // or text node, and that exception ends the loop through the catch, leaving
                    // members already read in their new state.
                    for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
                    {
                        switch (child.Name.LocalName)
                        {
                            // A Text child is skipped without adding a warning, unlike other
                            // unrecognised names.
                            case "Text": // Not used element; for old versions support
                                break;
                            case "Calculated":
                                // Enum.Parse throws on a name that CalculatedTypes does not have.
                                // The catch then records one warning, and the children after this
                                // one are not read.
                                Calculated = (CalculatedTypes)Enum.Parse(typeof(CalculatedTypes), child.Value);
                                break;
                            case "Time":
                                // If the wrapper is empty, FirstNode as XElement yields null, and
                                // that null is what Content.LoadXml receives.
                                Time.LoadXml(child.FirstNode as XElement);
                                break;
                            case "ValueFinal":
                                ValueFinal.LoadXml(child.FirstNode as XElement);
                                break;
                            case "ValueSlope":
                                ValueSlope.LoadXml(child.FirstNode as XElement);
                                break;
                            case "ValueSig1":
                                ValueSig1.LoadXml(child.FirstNode as XElement);
                                break;
                            case "ValueSig2":
                                ValueSig2.LoadXml(child.FirstNode as XElement);
                                break;
                            default:
                                // An unrecognised child only adds a warning carrying its path, and
                                // the loop moves on to the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", className, child.Name.LocalName, Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }

                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", className, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception during the load, including a failed parse, becomes a single
                // warning on the root element; the exception's type and message are not kept.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", className, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so callers can add or remove entries without changing the stored
            // warnings; the ErrorWarning objects themselves are shared between both lists.
            return new List<ErrorWarning>(ErrorWarnings);
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        #endregion

        #endregion

        #region ..::: Constructors / Destructors :::..
        /// <summary>
        /// Default constructor
        /// </summary>
        public SaveAndLoadCalculated(GlobalSetting globalSetting, XRioDataContainer xRioData)
        {
            // All five Contents below get the same limits, flags and text arguments. Only Time
            // differs, using the time format instead of the unitless double one.
            ErrorWarnings = new List<ErrorWarning>();
            Calculated = CalculatedTypes.Calculated_01;
            Time = new Arithmetic.Content(globalSetting, FormatTypes.Time, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            ValueFinal = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            ValueSlope = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            ValueSig1 = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            ValueSig2 = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, xRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
        }
        /// <summary>
        /// Copy from another one
        /// </summary>
        /// <param name="other"></param>
        public SaveAndLoadCalculated(SaveAndLoadCalculated other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Calculated = other.Calculated;
            Time = other.Time.Clone();
            ValueFinal = other.ValueFinal.Clone();
            ValueSlope = other.ValueSlope.Clone();
            ValueSig1 = other.ValueSig1.Clone();
            ValueSig2 = other.ValueSig2.Clone();
        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~SaveAndLoadCalculated()
        {
        }
        #endregion

        #region ..::: Public functions Section :::..

        #region ** Clone, Copy **
        /// <summary>
        /// Delegates to the copy constructor, so members are duplicated exactly as that constructor
        /// does it; callers cast the object result back.
        /// </summary>
        public object Clone()
        {
            return new SaveAndLoadCalculated(this);
        }

        public void Dispose()
        {
            try
            {
                // The Contents are disposed one by one inside a single try. If one throws, the
                // ones after it and the warning list are left as they were, and nothing is
                // reported.
                Time.Dispose();
                ValueFinal.Dispose();
                ValueSlope.Dispose();
                ValueSig1.Dispose();
                ValueSig2.Dispose();
                // ErrorWarnings is null afterwards, so GetErrors, ClearErrors and any load that
                // needs to add a warning would throw; the object is not meant to be used after
                // Dispose.
                ErrorWarnings?.Clear(); ErrorWarnings = null;
            }
            catch
            {
                // ignored
            }
        }
        #endregion

        #endregion

        #region ..::: Private functions Section :::..
        #endregion
    }
}
