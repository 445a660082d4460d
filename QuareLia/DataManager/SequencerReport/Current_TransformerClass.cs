/*
 * Groups five sub-sections of the current transformer test, each a separate object with its own
 * flags and warnings, and composes their XML, load, copy, error and dispose operations. GetXml
 * wraps each child's own XML in an element named after the property. LoadXml reverses this by
 * handing the first node of each wrapper to the matching object's LoadXml. Errors stay in the list
 * of the object that found them, and ClearErrors and GetErrors walk this object and then the five
 * children in declaration order. The constructors populate all five children, and _checked and the
 * error members dereference each of them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Current_TransformerClass : IDisposable
    {
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Secondary_BurdenClass Secondary_Burden { get; set; }
        public Resistance_TestClass Resistance_Test { get; set; }
        public Excitation_TestClass Excitation_Test { get; set; }
        public Ratio_and_Polarity_Test_With_Current_Class Ratio_and_Polarity_Test_With_Current_ { get; set; }
        public Ratio_and_Polarity_Test_With_Voltage_Class Ratio_and_Polarity_Test_With_Voltage_ { get; set; }
        /// <summary>
        /// True when any child section reports checked; assignment forwards the same value to every
        /// child's _checked setter, so setting false clears every flag beneath this object.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Secondary_Burden._checked || Resistance_Test._checked || Excitation_Test._checked || Ratio_and_Polarity_Test_With_Current_._checked || Ratio_and_Polarity_Test_With_Voltage_._checked;
            }
            internal set
            {
                Secondary_Burden._checked = Resistance_Test._checked = Excitation_Test._checked = Ratio_and_Polarity_Test_With_Current_._checked = Ratio_and_Polarity_Test_With_Voltage_._checked = value;
            }
        }

        public string TagName
        {
            get
            {
                return "Current_TransformerClass";
            }
        }

        public Current_TransformerClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Secondary_Burden = new Secondary_BurdenClass();
            Resistance_Test = new Resistance_TestClass();
            Excitation_Test = new Excitation_TestClass();
            Ratio_and_Polarity_Test_With_Current_ = new Ratio_and_Polarity_Test_With_Current_Class();
            Ratio_and_Polarity_Test_With_Voltage_ = new Ratio_and_Polarity_Test_With_Voltage_Class();
        }

        /// <summary>
        /// Deep copy through each child's Clone; throws if other or any of its children is null,
        /// for example after other has been disposed.
        /// </summary>
        public Current_TransformerClass(Current_TransformerClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Secondary_Burden = other.Secondary_Burden.Clone();
            Resistance_Test = other.Resistance_Test.Clone();
            Excitation_Test = other.Excitation_Test.Clone();
            Ratio_and_Polarity_Test_With_Current_ = other.Ratio_and_Polarity_Test_With_Current_.Clone();
            Ratio_and_Polarity_Test_With_Voltage_ = other.Ratio_and_Polarity_Test_With_Voltage_.Clone();
        }

        ~Current_TransformerClass()
        {
        }

        public Current_TransformerClass Clone()
        {
            return new Current_TransformerClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            // Resulting shape for the first section: a Current_TransformerClass root containing
            // Secondary_Burden, which contains the Secondary_BurdenClass element with its flags;
            // forReport is passed down to every child.
            XElement thisXml = new XElement(XName.Get(TagName));

            thisXml.Add(new XElement(XName.Get("Secondary_Burden"), Secondary_Burden.GetXml(forReport)));
            thisXml.Add(new XElement(XName.Get("Resistance_Test"), Resistance_Test.GetXml(forReport)));
            thisXml.Add(new XElement(XName.Get("Excitation_Test"), Excitation_Test.GetXml(forReport)));
            thisXml.Add(new XElement(XName.Get("Ratio_and_Polarity_Test_With_Current_"), Ratio_and_Polarity_Test_With_Current_.GetXml(forReport)));
            thisXml.Add(new XElement(XName.Get("Ratio_and_Polarity_Test_With_Voltage_"), Ratio_and_Polarity_Test_With_Voltage_.GetXml(forReport)));

            return thisXml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // Same name check as the leaf sections: a null or namespaced root is reported as
                // Invalid element and no section is touched.
                if (xElement?.Name == TagName)
                {
                    // Casting each sibling throws for non-element nodes; the catch then records a
                    // single warning, and sections after that point keep their current values.
                    for (XElement tempXml = (XElement)xElement.FirstNode; tempXml != null; tempXml = (XElement)tempXml.NextNode)
                    {
                        switch (tempXml.Name.LocalName)
                        {
                            case "Secondary_Burden":
                                // The wrapper's first node is passed as an element or as null. For
                                // Secondary_BurdenClass, a null or wrongly named element is
                                // recorded in that child's own list and does not throw here, so it
                                // appears only through GetErrors.
                                Secondary_Burden.LoadXml(tempXml.FirstNode as XElement);
                                break;
                            case "Resistance_Test":
                                Resistance_Test.LoadXml(tempXml.FirstNode as XElement);
                                break;
                            case "Excitation_Test":
                                Excitation_Test.LoadXml(tempXml.FirstNode as XElement);
                                break;
                            case "Ratio_and_Polarity_Test_With_Current_":
                                Ratio_and_Polarity_Test_With_Current_.LoadXml(tempXml.FirstNode as XElement);
                                break;
                            case "Ratio_and_Polarity_Test_With_Voltage_":
                                Ratio_and_Polarity_Test_With_Voltage_.LoadXml(tempXml.FirstNode as XElement);
                                break;
                            default:
                                // Unrecognised wrapper names are recorded here with that wrapper's
                                // path, and later siblings are still processed.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(tempXml), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Requires all five children to exist; clears this list first, then each child's.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Secondary_Burden.ClearErrors();
            Resistance_Test.ClearErrors();
            Excitation_Test.ClearErrors();
            Ratio_and_Polarity_Test_With_Current_.ClearErrors();
            Ratio_and_Polarity_Test_With_Voltage_.ClearErrors();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Copies this object's warnings first, then appends each child's list in the order
            // shown, so the result is grouped by section; one warning here and two from
            // Resistance_Test gives three entries, with this object's warning first.
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
            result.AddRange(Secondary_Burden.GetErrors());
            result.AddRange(Resistance_Test.GetErrors());
            result.AddRange(Excitation_Test.GetErrors());
            result.AddRange(Ratio_and_Polarity_Test_With_Current_.GetErrors());
            result.AddRange(Ratio_and_Polarity_Test_With_Voltage_.GetErrors());
            return result;
        }

        public void Dispose()
        {
            // Each child is disposed before its reference is dropped. The null-conditional calls
            // let a second Dispose do nothing, and after Dispose the other members can no longer
            // be used.
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Secondary_Burden?.Dispose();
                Secondary_Burden = null;
                Resistance_Test?.Dispose();
                Resistance_Test = null;
                Excitation_Test?.Dispose();
                Excitation_Test = null;
                Ratio_and_Polarity_Test_With_Current_?.Dispose();
                Ratio_and_Polarity_Test_With_Current_ = null;
                Ratio_and_Polarity_Test_With_Voltage_?.Dispose();
                Ratio_and_Polarity_Test_With_Voltage_ = null;
            }
            catch
            {
            }
        }
    }
}
