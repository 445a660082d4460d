/*
 * Holds one calculated-condition test entry: a formula choice, two operand strings with tooltips,
 * a linkable nominal value, and the read-only results Act and Dev. The XRIO constructor creates
 * the three Content objects and then applies links. The copy constructor gives the copy its own
 * clones. Copy writes values into the Content objects that already exist. GetXml and LoadXml
 * round-trip the entry through named child elements. The error methods merge this object's
 * warnings with those of its Content objects and the base class. Nom, Act and Dev are null after
 * the parameterless constructor or after Dispose, and every method that touches them needs them
 * set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Calculated condition. X and Y are operands combined by the Calc formula and checked against
    /// Nom. Nom, Act and Dev are owned here.
    /// </summary>
    public class CalculatedConditionsData : AssessmentData, ICloneable
    {
        public CalculatedConditionsData()
        {
        }

        /// <summary>
        /// Nom, Act and Dev must exist before UpdateLinks runs at the end, so that linked values
        /// have targets. Only Nom can link to XRIO and gets the link context menu. Act and Dev are
        /// read-only results.
        /// </summary>
        public CalculatedConditionsData(XRioDataContainer xRioData, GlobalSetting globalSetting,
            HardwareConfiguration hardwareData) : base(xRioData, globalSetting, hardwareData)
        {
            Calc = CalculatedFormula.none;
            X = "";
            Y = "";

            XToolTip = "";
            YToolTip = "";

            Nom = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData)
            {
                Tag = "Nom", CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Lable = "Nom"
            };
            Act = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData)
            {
                ReadOnly=true,Lable = "act"
            };
            Dev = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData)
            {
                ReadOnly = true,Lable = "Dev"
            };
            UpdateLinks();
        }

        /// <summary>
        /// The whole object is handed to Utilities.UpdateValueByLink. The XRIO constructor calls
        /// this as its last step.
        /// </summary>
        public override void UpdateLinks()
        {
            Utilities.UpdateValueByLink(this);
        }
        /// <summary>
        /// The Content objects are replaced with clones, so this copy and the source never share
        /// one.
        /// </summary>
        public CalculatedConditionsData(CalculatedConditionsData other) : base(other)
        {
            Calc = other.Calc;
            X = other.X;
            Y = other.Y;

            XToolTip = other.XToolTip;
            YToolTip = other.YToolTip;

            // The null-conditional Dispose covers the case where Nom, Act or Dev is still unset
            // after the base copy constructor. Any instance that does exist is disposed before its
            // clone replaces it.
            Nom?.Dispose();
            Nom = other.Nom.Clone();
            Act?.Dispose();
            Act = other.Act.Clone();
            Dev?.Dispose();
            Dev = other.Dev.Clone();
        }

        ~CalculatedConditionsData()
        {
        }

        [PropertyDescription]
        public CalculatedFormula Calc { get; set; }

        [PropertyDescription]
        public string X { get; set; }

        [PropertyDescription]
        public string Y { get; set; }

        [PropertyDescription]
        public Content Nom { get; set; }

        [PropertyDescription]
        public Content Act { get; set; }

        [PropertyDescription]
        public Content Dev { get; set; }

        public string XToolTip { get; set; }
        public string YToolTip { get; set; }


        /// <summary>
        /// Act and Dev are measured results, so they do not count toward HaveData.
        /// </summary>
        public bool HaveData => Name != "" || Calc != CalculatedFormula.none || X != "" || Y != "" ||
                                Nom.Value != 0 || DevMinus.Value != 0 || DevPlus.Value != 0 ||
                                Comment.ToString() != "";


        /// <summary>
        /// Nom, the operands and the formula are left as they are. Only the result fields are
        /// marked empty, and the state is reset so the entry reads as untested.
        /// </summary>
        public override void ClearResult()
        {
            Act.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            State = TestState.Not_Tested;
        }

        /// <summary>
        /// The argument must be a CalculatedConditionsData. Any other type throws at the first
        /// member access.
        /// </summary>
        public override void Copy(AssessmentData other)
        {
            // base.Copy runs first so the inherited fields are copied. Nom, Act and Dev are then
            // copied into the existing instances, so references held elsewhere to these Content
            // objects stay valid, unlike in the copy constructor.
            base.Copy(other);
            Calc = (other as CalculatedConditionsData).Calc;
            X = (other as CalculatedConditionsData).X;
            Y = (other as CalculatedConditionsData).Y;
            XToolTip = (other as CalculatedConditionsData).XToolTip;
            YToolTip = (other as CalculatedConditionsData).YToolTip;
            Nom.Copy((other as CalculatedConditionsData).Nom);
            Act.Copy((other as CalculatedConditionsData).Act);
            Dev.Copy((other as CalculatedConditionsData).Dev);
        }

        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the clone owns separate Content
            // objects.
            return new CalculatedConditionsData(this);
        }

        public override IEnumerable<LinkToXRioReport> GetLinkRefrences()
        {
            // The string is passed to Utilities.LinkToXRioReport together with this object as the
            // path prefix for this entry's link report.
            return Utilities.LinkToXRioReport(this, "MeasurmentView / Transient-Assessment /");
        }

        /// <summary>
        /// Only Nom, Act and Dev are disposed here, and the base class disposes the rest.
        /// Exceptions are ignored.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // Contents are disposed before the base. On a second call Nom is already null, so
                // the first line throws, the catch swallows it, and base.Dispose is not reached
                // again.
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
        /// The format is written under the element "Unit". LoadXml reads it back as Nom's format.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            // The base XML comes first, then each field under an element named like its property.
            // Each Content is nested inside its named element, which is the layout LoadXml
            // expects. DevMinus and DevPlus are not written here, although LoadXml accepts them.
            var xml = new XElement(XName.Get("CalculatedConditionsData"));
            xml.Add(base.GetXml());
            xml.Add(new XElement(XName.Get(nameof(Calc)), Calc));
            xml.Add(new XElement(XName.Get(nameof(X)), X));
            xml.Add(new XElement(XName.Get(nameof(Y)), Y));
            xml.Add(new XElement(XName.Get(nameof(Nom)), Nom.GetXml()));
            xml.Add(new XElement(XName.Get(nameof(Act)), Act.GetXml()));
            xml.Add(new XElement(XName.Get(nameof(Dev)), Dev.GetXml()));
            xml.Add(new XElement(XName.Get("Unit"), Nom.FormatType.ToString()));
            return xml;
        }

        /// <summary>
        /// Errors are collected in ErrorWarnings and never thrown. The first exception ends reading
        /// of this element.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            var refrence = nameof(CalculatedConditionsData);
            try
            {
                // A null xElement throws at this comparison, and the outer catch records a warning
                // with empty name and path. A root with a different name adds the warning in the
                // else branch instead.
                if (xElement.Name == refrence)
                {
                    // Every child node is cast to XElement, so a text or comment node among the
                    // children throws, and reading stops in the catch.
                    for (var x = (XElement) xElement.FirstNode; x != null; x = (XElement) x.NextNode)
                        switch (x.Name.ToString())
                        {
                            case "AssessmentData":
                                base.LoadXml(x);
                                break;
                            // Name is also read directly at this level, next to the copy that
                            // base.LoadXml reads from the AssessmentData element.
                            case nameof(Name):
                                Name = x.Value;
                                break;
                            case nameof(Calc):
                                // A Calc value that is not a CalculatedFormula name throws, and
                                // reading stops.
                                Calc = (CalculatedFormula) Enum.Parse(typeof(CalculatedFormula), x.Value);
                                break;
                            case nameof(X):
                                // When the text before the first ':' is exactly 5 characters long,
                                // a '0' is inserted after every " (". For example, "ab (1): x"
                                // becomes "ab (01): x". The element's text is rewritten as well,
                                // not just the property.
                                if (x.Value.Split(':')[0].Length == 5)
                                    x.Value = x.Value.Replace(" (", " (0");
                                X = x.Value;
                                break;
                            case nameof(Y):
                                if (x.Value.Split(':')[0].Length == 5)
                                    x.Value = x.Value.Replace(" (", " (0");
                                Y = x.Value;
                                break;
                            // The Content's own XML is the first child of the named element, which
                            // mirrors the nesting GetXml writes, for example
                            // <Nom><content…/></Nom>.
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
                            // A fresh manager is filled from the nested element, and
                            // Utilities.SetLink then attaches its links to this object.
                            case "LinkManager":
                                var linkToXRioManager = new LinkToXRioManager();
                                linkToXRioManager.LoadXml(x.FirstNode as XElement);
                                Utilities.SetLink(this, linkToXRioManager);
                                break;
                            case "Unit":
                            case "FormatType":
                                // Only Nom's format is set here, unlike in ValueAssessmentData.
                                // Act and Dev keep their current formats.
                                Nom.FormatType = (FormatTypes) Enum.Parse(typeof(FormatTypes), x.Value);
                                break;

                            case nameof(Comment):
                                Comment.LoadXml(x.FirstNode as XElement);
                                break;
                            // An unknown child only adds a warning. The loop continues with the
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
                // Any exception in the loop, including a bad enum name or a failed cast, ends up
                // here as one warning for the whole element. Children read before it keep their
                // loaded values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", refrence,
                    xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }


        #endregion

        #region Error

        /// <summary>
        /// The errors of the owned Content objects are cleared first, then those kept by the base
        /// class.
        /// </summary>
        public override void ClearErrors()
        {
            Nom.ClearErrors();
            Act.ClearErrors();
            Dev.ClearErrors();

            base.ClearErrors();
        }

        public override List<ErrorWarning> GetErrors()
        {
            // A new list is built so callers can change the result without touching ErrorWarnings.
            // The order is this object's warnings, then Nom, Act and Dev, then the base class.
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
