/*
 * Holds eight coefficients, C1 to C8, each an Arithmetic.Content with the same unitless double
 * settings, and saves them to and loads them from an XML element named SaveAndLoadOperationByDry.
 * GetXml wraps each coefficient's own XML in an element named after it and passes forReport
 * through. LoadXml matches the wrappers by name and hands each one's first child to that
 * coefficient. Anything unexpected while loading becomes a warning in ErrorWarnings instead of an
 * exception. Clone copies through the copy constructor, and Dispose disposes and nulls every
 * coefficient and the warning list, after which GetXml throws.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using QuareLia.Interfaces;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public class SaveAndLoadOperationByDry : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region ..::: Public Values Section :::..

        #region ** Errors and Warnings **
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion
        public Arithmetic.Content C1_Coe { get; set; }
        public Arithmetic.Content C2_Coe { get; set; }
        public Arithmetic.Content C3_Coe { get; set; }
        public Arithmetic.Content C4_Coe { get; set; }
        public Arithmetic.Content C5_Coe { get; set; }
        public Arithmetic.Content C6_Coe { get; set; }
        public Arithmetic.Content C7_Coe { get; set; }
        public Arithmetic.Content C8_Coe { get; set; }

        #endregion

        #region ..::: Private Values Section :::..

        #endregion

        #region ..::: IXmlProvider Implementation :::..
        /// <summary>
        /// Retrieves XML component
        /// </summary>
        /// <returns></returns>
        public XElement GetXml(bool forReport = false)
        {
            XElement myXML = new XElement(XName.Get("SaveAndLoadOperationByDry"));
            
            // forReport is handed to every coefficient, so how the report form of the XML differs
            // is decided inside Content.GetXml.
            myXML.Add(new XElement(XName.Get("C1_Coe"), C1_Coe.GetXml(forReport)));
            myXML.Add(new XElement(XName.Get("C2_Coe"), C2_Coe.GetXml(forReport)));
            myXML.Add(new XElement(XName.Get("C3_Coe"), C3_Coe.GetXml(forReport)));
            myXML.Add(new XElement(XName.Get("C4_Coe"), C4_Coe.GetXml(forReport)));
            myXML.Add(new XElement(XName.Get("C5_Coe"), C5_Coe.GetXml(forReport)));
            myXML.Add(new XElement(XName.Get("C6_Coe"), C6_Coe.GetXml(forReport)));
            myXML.Add(new XElement(XName.Get("C7_Coe"), C7_Coe.GetXml(forReport)));
            myXML.Add(new XElement(XName.Get("C8_Coe"), C8_Coe.GetXml(forReport)));
            
            return myXML;
        }
        /// <summary>
        /// Loads the data from xml
        /// </summary>
        /// <param name="xElement"></param>
        public void LoadXml(XElement xElement)
        {
            string className = "SaveAndLoadOperationByDry";
            try
            {
                // The root must be named exactly SaveAndLoadOperationByDry with no namespace.
                // Otherwise, or when xElement is null and the Name access throws, one Invalid
                // element warning is added and no coefficient changes.
                if (xElement.Name == className)
                {
                    // Wrappers may appear in any order or be missing, in which case that
                    // coefficient keeps its current value; a repeated wrapper loads the same
                    // coefficient a second time.
                    for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "C1_Coe":
                                // The coefficient's XML sits inside the wrapper, so its first node
                                // is passed; an empty wrapper passes null on to Content.LoadXml.
                                C1_Coe.LoadXml(child.FirstNode as XElement);
                                break;
                            case "C2_Coe":
                                C2_Coe.LoadXml(child.FirstNode as XElement);
                                break;
                            case "C3_Coe":
                                C3_Coe.LoadXml(child.FirstNode as XElement);
                                break;
                            case "C4_Coe":
                                C4_Coe.LoadXml(child.FirstNode as XElement);
                                break;
                            case "C5_Coe":
                                C5_Coe.LoadXml(child.FirstNode as XElement);
                                break;
                            case "C6_Coe":
                                C6_Coe.LoadXml(child.FirstNode as XElement);
                                break;
                            case "C7_Coe":
                                C7_Coe.LoadXml(child.FirstNode as XElement);
                                break;
                            case "C8_Coe":
                                C8_Coe.LoadXml(child.FirstNode as XElement);
                                break;
                            default:
                                // Any other name, including a Text element, is reported with its
                                // path, and the loop continues with the next sibling.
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
                // An exception from a coefficient's load, or from casting a non-element child,
                // ends the loop here and leaves the coefficients loaded before it in their new
                // state.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", className, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a copy of this object's own list only; neither this method nor ClearErrors
            // calls into the coefficients.
            return new List<ErrorWarning>(ErrorWarnings);
        }
        public void ClearErrors()
        {
            // Empties the stored list in place, so copies already returned by GetErrors keep their
            // entries.
            ErrorWarnings.Clear();
        }
        #endregion

        #region ..::: Constructors / Destructors :::..
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="globalSetting">Gets the setting</param>
        /// <param name="xRioData">Gets all your data</param>
        public SaveAndLoadOperationByDry(GlobalSetting globalSetting, XRioDataContainer xRioData)
        {
            // tmp is set back to xRioData before each construction, so all eight coefficients
            // receive the same globalSetting and the same container reference.
            XRioDataContainer tmp = xRioData;
            // Every coefficient uses the unitless double format with the same limits, flags and
            // text arguments, so they differ only in the values later loaded or set.
            C1_Coe = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, tmp, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            tmp = xRioData;
            C2_Coe = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, tmp, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            tmp = xRioData;
            C3_Coe = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, tmp, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            tmp = xRioData;
            C4_Coe = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, tmp, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            tmp = xRioData;
            C5_Coe = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, tmp, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            tmp = xRioData;
            C6_Coe = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, tmp, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            tmp = xRioData;
            C7_Coe = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, tmp, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            tmp = xRioData;
            C8_Coe = new Arithmetic.Content(globalSetting, FormatTypes.NoUnit_Double, tmp, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            // The warning list is created after the coefficients, so it stays null while they are
            // being built.
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copy from another one
        /// </summary>
        /// <param name="other"></param>
        public SaveAndLoadOperationByDry(SaveAndLoadOperationByDry other)
        {
            C1_Coe?.Dispose();
            // Each coefficient is taken from Clone on the source's coefficient instead of reusing
            // the source's reference.
            C1_Coe = other.C1_Coe.Clone();
            C2_Coe?.Dispose();
            C2_Coe = other.C2_Coe.Clone();
            C3_Coe?.Dispose();
            C3_Coe = other.C3_Coe.Clone();
            C4_Coe?.Dispose();
            C4_Coe = other.C4_Coe.Clone();
            C5_Coe?.Dispose();
            C5_Coe = other.C5_Coe.Clone();
            C6_Coe?.Dispose();
            C6_Coe = other.C6_Coe.Clone();
            C7_Coe?.Dispose();
            C7_Coe = other.C7_Coe.Clone();
            C8_Coe?.Dispose();
            C8_Coe = other.C8_Coe.Clone();
            // The new list holds the same ErrorWarning objects as the source's. Adding, removing
            // or clearing entries on one object's list does not affect the other's.
            ErrorWarnings = new List<ErrorWarning>();
            ErrorWarnings.AddRange(other.ErrorWarnings);
        }
        #endregion

        #region ..::: Public functions Section :::..

        #region ** Clone, Copy **
        public object Clone()
        {
            // Goes through the copy constructor; the caller casts the object result back to
            // SaveAndLoadOperationByDry.
            return new SaveAndLoadOperationByDry(this);
        }
        public void Dispose()
        {
            // Every member is released and set to null through ?., so a second Dispose finds only
            // nulls and does nothing. There is no try here, so an exception from a coefficient's
            // Dispose reaches the caller and leaves the later coefficients undisposed.
            ErrorWarnings?.Clear(); ErrorWarnings = null;
            C1_Coe?.Dispose(); C1_Coe = null;
            C2_Coe?.Dispose(); C2_Coe = null;
            C3_Coe?.Dispose(); C3_Coe = null;
            C4_Coe?.Dispose(); C4_Coe = null;
            C5_Coe?.Dispose(); C5_Coe = null;
            C6_Coe?.Dispose(); C6_Coe = null;
            C7_Coe?.Dispose(); C7_Coe = null;
            C8_Coe?.Dispose(); C8_Coe = null;
        }
        #endregion

        #endregion

        #region ..::: Private functions Section :::..

        #endregion
    }
}
