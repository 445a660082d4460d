/*
 * TransientAssessmentData extends AssessmentData with three text fields, TransientState, Signal
 * and ReferenceSignal, and gives the inherited DevMinus and DevPlus contents their own tags and
 * labels. The copy constructor backs Clone and builds a new instance, while Copy overwrites an
 * existing one in place. GetXml wraps the base element and the three fields in a
 * TransientAssessmentData element. LoadXml walks that element's children by name and hands the
 * AssessmentData child back to the base class. Problems while loading become warnings in
 * ErrorWarnings rather than exceptions, and GetErrors merges that list with the base errors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.ComponentModel;

namespace QuareLia.DataManager
{
    public class TransientAssessmentData : AssessmentData, ICloneable
    {
        /// <summary>
        /// Leaves the three strings null, and HaveData treats null as different from "", so it
        /// reports true until they are assigned.
        /// </summary>
        public TransientAssessmentData()
        {
        }
        /// <summary>
        /// The strings start as "" so that a fresh instance counts as empty in HaveData.
        /// UpdateValueByLink runs last, after the tags and labels are in place.
        /// </summary>
        public TransientAssessmentData(XRioDataContainer xRioData, GlobalSetting globalSetting,
            HardwareConfiguration hardwareData) : base(xRioData, globalSetting, hardwareData)
        {
            TransientState = "";
            Signal = "";
            ReferenceSignal = "";

            DevMinus.Tag = "TDevMinus";
            DevMinus.Lable = "T. Dev-";
            DevPlus.Tag = "TDevPlus";
            DevPlus.Lable = "T. Dev+";
            Utilities.UpdateValueByLink(this);
        }

        /// <summary>
        /// The base constructor handles the inherited members; only the three strings are copied
        /// here.
        /// </summary>
        public TransientAssessmentData(TransientAssessmentData other) : base(other)
        {
            TransientState = other.TransientState;
            Signal = other.Signal;
            ReferenceSignal = other.ReferenceSignal;
        }
        ~TransientAssessmentData()
        {
        }
       

        [PropertyDescription]
        public string TransientState { get; set; }
        [PropertyDescription]
        public string Signal { get; set; }
        [PropertyDescription]
        public string ReferenceSignal { get; set; }

        /// <summary>
        /// True as soon as any one input is filled. For example, with all text empty and every
        /// value 0 except DevPlus.Value = 0.5, it returns true.
        /// </summary>
        public bool HaveData => Name != "" || TransientState != "" || Signal != "" || ReferenceSignal != "" ||
                                DevMinus.Value != 0 || DevPlus.Value != 0 ||
                                Comment.ToString() != "";


        /// <summary>
        /// Only the test state is reset; the text fields, deviations and comment are kept.
        /// </summary>
        public override void ClearResult()
        {
            State = TestState.Not_Tested;

        }

        /// <summary>
        /// Other must be a TransientAssessmentData. Any other type makes the as-cast null, and the
        /// first property read throws NullReferenceException after base.Copy has already run.
        /// </summary>
        public override void Copy(AssessmentData other)
        {
            base.Copy(other);
            TransientState = (other as TransientAssessmentData).TransientState;
            Signal = (other as TransientAssessmentData).Signal;
            ReferenceSignal = (other as TransientAssessmentData).ReferenceSignal;

        }

        public override object Clone() 
        {
            return new TransientAssessmentData(this);
        }
        public override IEnumerable<LinkToXRioReport> GetLinkRefrences()
        {
            return  Utilities.LinkToXRioReport(this, "MeasurmentView / Calculated-Conditions /");
        }

        public override void UpdateLinks()
        {
            Utilities.UpdateValueByLink(this);
        }

        /// <summary>
        /// Any exception from base.Dispose is swallowed.
        /// </summary>
        public override void Dispose()
        {
            try
            {

                base.Dispose();
            }
            catch
            {
                // ignored
            }
        }

        #region XML Converting

        /// <summary>
        /// ForReport is not used here, and base.GetXml is called with its default. At top level
        /// only the base element and the three fields are written, while LoadXml also accepts Name,
        /// Result, Comment and the deviation elements.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            var xml = new XElement(XName.Get("TransientAssessmentData"));
            xml.Add(base.GetXml());
            xml.Add(new XElement(XName.Get(nameof(TransientState)), TransientState));
            xml.Add(new XElement(XName.Get(nameof(Signal)), Signal));
            xml.Add(new XElement(XName.Get(nameof(ReferenceSignal)), ReferenceSignal));
            return xml;
        }

        /// <summary>
        /// The cast on each child node throws InvalidCastException on a non-element node such as
        /// text. The outer catch then adds one warning and stops, so later children are not read.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            var refrence = nameof(TransientAssessmentData);
            try
            {
                if (xElement.Name == refrence)
                {
                    for (var x = (XElement) xElement.FirstNode; x != null; x = (XElement) x.NextNode)
                        switch (x.Name.ToString())
                        {
                            // Continue moves the for loop on to the next sibling, so LinkManager
                            // children are skipped without a warning.
                            case "LinkManager":
                                continue;
                            case nameof(AssessmentData):
                                base.LoadXml(x);
                                break;
                            case nameof(Name):
                                Name = x.Value;
                                break;
                            case nameof(TransientState):
                                TransientState=x.Value;
                                break;
                            case nameof(Signal):
                                Signal = x.Value;
                                break;
                            case nameof(ReferenceSignal):
                                ReferenceSignal = x.Value;
                                break;
                            // The deviation's own element is nested inside this wrapper, so its
                            // first child is passed on.
                            case "TdevMinus":
                            {
                                DevMinus.LoadXml(x.FirstNode as XElement);
                                break;
                            }
                            case "TdevPlus":
                            {
                                DevPlus.LoadXml(x.FirstNode as XElement);
                                break;
                            }
                            case "Result":
                                // Enum.Parse throws on a name TestState does not define; the catch
                                // turns that into an "Invalid element" warning and ends loading.
                                State = (TestState)Enum.Parse(typeof(TestState), x.Value);
                                break;

                            case nameof(Comment):
                                Comment.LoadXml(x.FirstNode as XElement);
                                break;
                            default:
                                // Unknown names add a warning and the loop goes on to the next
                                // child.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", refrence,
                                    x.Name.LocalName, Utilities.GetPath(x), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                {
                    // A null xElement never reaches this line, because xElement.Name throws first
                    // and the catch handles it; the null checks there then supply empty strings.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", refrence,
                        xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", refrence,
                    xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        #endregion

        #region Error

        public override void ClearErrors()
        {


            base.ClearErrors();
        }

        /// <summary>
        /// A new list is returned, so callers can change it without touching ErrorWarnings. This
        /// class's own warnings come before the base errors.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            var errors = new List<ErrorWarning>(ErrorWarnings);

            errors.AddRange(base.GetErrors());
            return errors;
        }

        #endregion

    }
}
