/*
 * ValueAssessmentData extends AssessmentData to compare a nominal value Nom with a measured value
 * Act and a deviation Dev, together with a Time content and the text fields Signal, ReferenceState
 * and SignalType. The XRIO constructor creates every Content with the shared GlobalSetting and
 * XRioData, and of these only Nom is set up as linkable. The copy constructor, behind Clone,
 * replaces contents with clones, while Copy copies values into the existing contents. GetXml
 * writes each content under an element named after its property, followed by Nom's format. LoadXml
 * reads these back, rebuilds XRIO links from a LinkManager element and reapplies the format to all
 * the numeric contents. ClearErrors and GetErrors reach into Nom, Act and Dev as well as the base.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;

namespace QuareLia.DataManager
{
    public class ValueAssessmentData : AssessmentData, ICloneable
    {
        public ValueAssessmentData()
        {
        }

        /// <summary>
        /// SignalType is stored as the description text of AssessmentSignalType.None, not as the
        /// enum value. UpdateLinks runs last, once every Content exists.
        /// </summary>
        public ValueAssessmentData(XRioDataContainer xRioData, GlobalSetting globalSetting,
            HardwareConfiguration hardwareData) : base(xRioData, globalSetting, hardwareData)
        {
            Signal = "";
            SignalType = AssessmentSignalType.None.GetDescription();
            ReferenceState = "";
            // Nom is the only content here marked CanLinkToXRIO and given the XRIO link
            // context-menu items.
            Nom = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData)
            {
                Tag = "Nom", CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Lable = "Nom"
            };
            // Act and Dev are read-only; ClearResult is what blanks them.
            Act = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData)
                {ReadOnly = true, Lable = "Act."};
            Dev = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData)
                {ReadOnly = true, Lable = "Dev"};
            Time = new Content(GlobalSetting, FormatTypes.Time, XRioData) {Lable = "Time"};
            UpdateLinks();
        }

        public override void UpdateLinks()
        {
            Utilities.UpdateValueByLink(this);
        }

        /// <summary>
        /// Whatever the base constructor left in each slot is disposed before it is replaced by a
        /// clone of other's content; the ?. covers slots that were never created.
        /// </summary>
        public ValueAssessmentData(ValueAssessmentData other) : base(other)
        {
            SignalType = other.SignalType;
            ReferenceState = other.ReferenceState;
            Signal = other.Signal;
            Nom?.Dispose();
            Nom = other.Nom.Clone();
            DevMinus?.Dispose();
            DevMinus = other.DevMinus.Clone();
            DevPlus?.Dispose();
            DevPlus = other.DevPlus.Clone();
            Act?.Dispose();
            Act = other.Act.Clone();
            Dev?.Dispose();
            Dev = other.Dev.Clone();
            Time?.Dispose();
            Time = other.Time.Clone();
        }

        ~ValueAssessmentData()
        {
        }

        [PropertyDescription]
        public string ReferenceState { get; set; }

        [PropertyDescription]
        public string Signal { get; set; }

        [PropertyDescription]
        public string SignalType { get; set; }

        [PropertyDescription]
        public Content Time { get; set; }

        [PropertyDescription]
        public Content Nom { get; set; }

        [PropertyDescription]
        public Content Act { get; set; }

        [PropertyDescription]
        public Content Dev { get; set; }

        /// <summary>
        /// Only inputs count: Act, Dev, Time and SignalType are ignored. For example, Nom.Value =
        /// 230 with everything else empty gives true, while a measured Act alone gives false.
        /// </summary>
        public bool HaveData => Name != "" || ReferenceState != "" || Signal != "" ||
                                Nom.Value != 0 || DevMinus.Value != 0 || DevPlus.Value != 0 ||
                                Comment.ToString() != "";


        /// <summary>
        /// Act and Dev get the TypeOfTextNumber NumberWithEmptyandNowIsEmpty and State goes back to
        /// Not_Tested. Nom, the deviation limits and Time are kept.
        /// </summary>
        public override void ClearResult()
        {
            Act.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            State = TestState.Not_Tested;
        }

        /// <summary>
        /// Other must be a ValueAssessmentData, or the as-cast yields null and the first access
        /// throws after base.Copy has run. Contents are copied into the existing objects, so each
        /// Content keeps its identity.
        /// </summary>
        public override void Copy(AssessmentData other)
        {
            base.Copy(other);
            SignalType = (other as ValueAssessmentData).SignalType;
            ReferenceState = (other as ValueAssessmentData).ReferenceState;
            Signal = (other as ValueAssessmentData).Signal;
            Nom.Copy((other as ValueAssessmentData).Nom);
            DevMinus.Copy((other as ValueAssessmentData).DevMinus);
            DevPlus.Copy((other as ValueAssessmentData).DevPlus);
            Act.Copy((other as ValueAssessmentData).Act);
            Dev.Copy((other as ValueAssessmentData).Dev);
            Time.Copy((other as ValueAssessmentData).Time);
        }

        public override object Clone()
        {
            return new ValueAssessmentData(this);
        }

        public override IEnumerable<LinkToXRioReport> GetLinkRefrences()
        {
            return Utilities.LinkToXRioReport(this, "MeasurmentView / Value-Assessment /");
        }

        /// <summary>
        /// Nom, DevMinus, DevPlus and Act take formatType, and Dev takes Percent_Dev unless Nom is
        /// equal to 0 within the Number_0 tolerance. For example, with Nom.Value = 5 Dev stays
        /// Percent_Dev, and with Nom.Value = 0 Dev takes formatType. The check reads Nom's current
        /// value, so in LoadXml the outcome depends on Nom having been loaded before FormatType.
        /// </summary>
        private void SetFormatTypeOf_Nom_DevMinus_DevPlus_Act_Dev(FormatTypes formatType)
        {
            Nom.FormatType = formatType;
            DevMinus.FormatType = formatType;
            DevPlus.FormatType = formatType;
            Act.FormatType = formatType;
            Dev.FormatType = FormatTypes.Percent_Dev;
            if (Mathematics.IsEqual(Nom.Value, 0, (int)TestForEqualityNearZero.Number_0)) Dev.FormatType = formatType;
        }

        /// <summary>
        /// Nom, Act and Dev are disposed and then set to null, so HaveData, ClearErrors and
        /// GetErrors throw afterwards. Any exception is swallowed, and if one occurs partway, the
        /// members after it, including the base, are not disposed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                Nom.Dispose();
                Nom = null;
                Act.Dispose();
                Act = null;
                Dev.Dispose();
                Dev = null;
                base.Dispose();
            }
            catch
            {
                //ignored
            }
        }
        #region XML Converting

        /// <summary>
        /// FormatType is written last and taken from Nom, so on load it is applied after Nom's
        /// value has been read (see SetFormatTypeOf_Nom_DevMinus_DevPlus_Act_Dev). DevMinus and
        /// DevPlus are not written at top level, though LoadXml accepts them.
        /// </summary>
        public override XElement GetXml(bool forReport=false)
        {
            var xml = new XElement(XName.Get("ValueAssessmentData"));
            xml.Add(base.GetXml());
            xml.Add(new XElement(XName.Get(nameof(Signal)), Signal));
            xml.Add(new XElement(XName.Get(nameof(ReferenceState)), ReferenceState));
            xml.Add(new XElement(XName.Get(nameof(SignalType)), SignalType));
            xml.Add(new XElement(XName.Get(nameof(Time)), Time.GetXml()));
            xml.Add(new XElement(XName.Get(nameof(Nom)), Nom.GetXml()));
            xml.Add(new XElement(XName.Get(nameof(Act)), Act.GetXml()));
            xml.Add(new XElement(XName.Get(nameof(Dev)), Dev.GetXml()));
            xml.Add(new XElement(XName.Get("FormatType"), Nom.FormatType));
            return xml;
        }

        /// <summary>
        /// The casting loop and the catch behave as in the other assessment types. A non-element
        /// child, an unknown enum name or a null xElement ends loading with a single "Invalid
        /// element" warning.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            var refrence = nameof(ValueAssessmentData);
            try
            {
                if (xElement.Name == refrence)
                {
                    // Children are matched by name, so their order only matters for FormatType,
                    // which has to follow Nom.
                    for (var x = (XElement) xElement.FirstNode; x != null; x = (XElement) x.NextNode)
                        switch (x.Name.ToString())
                        {
                            case "AssessmentData":
                                base.LoadXml(x);
                                break;
                            case nameof(Name):
                                Name = x.Value;
                                break;
                            case nameof(ReferenceState):
                                ReferenceState = x.Value;
                                break;
                            case nameof(Signal):
                                Signal = x.Value;
                                break;
                            case nameof(SignalType):
                                SignalType = x.Value;
                                break;
                            case nameof(Time):
                                Time.LoadXml(x.FirstNode as XElement);
                                break;
                            case nameof(Nom):
                                Nom.LoadXml(x.FirstNode as XElement);
                                break;
                            case nameof(DevMinus):
                                DevMinus.LoadXml(x.FirstNode as XElement);
                                break;
                            case nameof(DevPlus):
                                DevPlus.LoadXml(x.FirstNode as XElement);
                                break;
                            case nameof(Act):
                                Act.LoadXml(x.FirstNode as XElement);
                                break;
                            case nameof(Dev):
                                Dev.LoadXml(x.FirstNode as XElement);
                                break;
                            case "Result":
                                State = (TestState) Enum.Parse(typeof(TestState), x.Value);
                                break;
                            // The links are read into a new LinkToXRioManager and attached to this
                            // object through Utilities.SetLink.
                            case "LinkManager":
                                var linkToXRioManager = new LinkToXRioManager();
                                linkToXRioManager.LoadXml(x.FirstNode as XElement);
                                Utilities.SetLink(this, linkToXRioManager);
                                break;
                            case "FormatType":
                                // Enum.Parse throws on a name FormatTypes does not define, which
                                // the outer catch reports as an invalid element.
                                var fmt = (FormatTypes) Enum.Parse(typeof(FormatTypes), x.Value);
                                SetFormatTypeOf_Nom_DevMinus_DevPlus_Act_Dev(fmt);
                                break;
                            case nameof(Comment):
                                Comment.LoadXml(x.FirstNode as XElement);
                                break;
                            // Unrecognised children add a warning, and loading goes on with the
                            // next sibling.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", refrence,
                                    x.Name.LocalName, Utilities.GetPath(x), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                {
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
            Nom.ClearErrors();
            Act.ClearErrors();
            Dev.ClearErrors();

            base.ClearErrors();
        }

        /// <summary>
        /// Order of the result: this object's warnings, then Nom, Act and Dev, then the base. A new
        /// list is built, so the stored lists are not changed.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            var errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Nom.GetErrors());
            errors.AddRange(Act.GetErrors());
            errors.AddRange(Dev.GetErrors());
            errors.AddRange(base.GetErrors());
            return errors;
        }

        #endregion
    }
}
