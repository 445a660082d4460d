/*
 * Holds the setup and measured result of a ramp assessment: descriptive strings for the ramp and
 * signal, a linkable nominal value, read-only measured contents for value, deviation and times,
 * and a trigger condition. The constructor builds all contents and the trigger before refreshing
 * links; the copy constructor and Clone make an independent object, while Copy fills an existing
 * one. GetXml and LoadXml round-trip the data, and LoadXml also decodes a signal written as
 * name->type and applies one format type to Nom, DevMinus, DevPlus, Act and, depending on the
 * nominal, Dev. Errors are collected from this object, the TAct, Nom, Act and Dev contents and the
 * base class.
 */
using System;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using System.Xml.Linq;
using QuareLia.ComponentModel;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Ramp Assessment die ergebnisse fuer diese art von test tragen
    /// </summary>
    public class RampAssessmentData : AssessmentData
    {
        #region: Constructor, destuctor


        /// <summary>
        /// Stndardkonstruktor
        /// </summary>
        public RampAssessmentData() : base()
        {

        }


        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="xRioData">die xRio-Daten</param>
        /// <param name="hardwareData">Die Hardwaredaten</param>
        public RampAssessmentData(XRioDataContainer xRioData,  GlobalSetting globalSetting, HardwareConfiguration hardwareData)
            : base(xRioData, globalSetting, hardwareData)
        {
            // The strings start empty so HaveData's comparisons with "" begin as false and GetXml
            // writes empty elements.
            RampState = "";
            Condition = "";
            Signal = "";
            // SignalType holds the description text of an AssessmentSignalType, not the enum
            // value; here the text of None.
            SignalType = AssessmentSignalType.None.GetDescription();

            // Nom is the only content in this class set up for XRIO linking; it starts as a
            // unitless double, which LoadXml may later replace through Unit or FormatType.
            Nom = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData)
            {
                Tag = "Nom",
                CanLinkToXRIO = true,
                MenuItemNames = Constants.LinkToXrioContexMenuItems,
                Lable = "Nom"
            };

            // Act, Dev, TAct and TActFinalStep are read-only result fields; Act and Dev start
            // unitless, the two time contents are time-formatted.
            Act = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData)
            {
                ReadOnly=true,
                Lable ="Act."
            };
            Dev = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData)
            {
                ReadOnly = true,
                Lable = "Dev"
            };
            TAct = new Content(GlobalSetting, FormatTypes.Time, XRioData)
            {
                ReadOnly = true,
                Lable = "T. act"
            };

            TActFinalStep= new Content(GlobalSetting, FormatTypes.Time, XRioData)
            {
                ReadOnly = true,
                Lable = "T. act Final"
            };
            // Trigger condition
            TrigCondition = new Trigger(XRioData, HardwareData, GlobalSetting);
            // Runs after every content and the trigger exist, so Utilities.UpdateValueByLink sees
            // the whole object.
            UpdateLinks();
        }


        /// <summary>
        /// Aktualisiert alle links.
        /// </summary>
        public override void UpdateLinks()
        {
            // Link resolution is handed to Utilities with the whole object.
            Utilities.UpdateValueByLink(this);
        }


        /// <summary>
        /// Copy Konstruktor
        /// </summary>
        /// <param name="other">Das andere Objekt</param>
        public RampAssessmentData(RampAssessmentData other)
            : base(other)
        {
            // Strings are immutable, so assigning them directly shares nothing that could change.
            RampState = other.RampState;
            Condition = other.Condition;
            Signal = other.Signal;
            SignalType = other.SignalType;
            // Each Content is disposed if present and replaced with a clone of other's, so the two
            // objects share no Content instance.
            Nom?.Dispose();
            Nom = other.Nom.Clone();
            Act?.Dispose();
            Act = other.Act.Clone();
            Dev?.Dispose();
            Dev = other.Dev.Clone();
            TAct?.Dispose();
            TAct = other.TAct.Clone();

            TActFinalStep?.Dispose();
            TActFinalStep = other.TActFinalStep.Clone();
            // Trigger condition
            TrigCondition?.Dispose();
            // The trigger is cloned as well, so trigger edits on one object do not reach the
            // other.
            TrigCondition = other.TrigCondition.Clone();
        }


        /// <summary>
        /// Destruktor
        /// </summary>
        ~RampAssessmentData()
        {
        }


        #endregion

        #region: Properties

        /// <summary>
        /// Ramp State
        /// </summary>
        [PropertyDescription("RampState", "", "")]
        public string RampState { get; set; }

        /// <summary>
        /// Condition
        /// </summary>
        [PropertyDescription("Condition", "", "")]
        public string Condition { get; set; }


        /// <summary>
        /// die Bezeichner des Signals
        /// </summary>
        [PropertyDescription("Signal", "", "")]
        public string Signal { get; set; }

        /// <summary>
        /// Signal Type
        /// </summary>
        [PropertyDescription("SignalType", "", "")]
        public string SignalType { get; set; }

        /// <summary>
        /// Nominalwert
        /// </summary>
        [PropertyDescription("Nom", "", "")]
        public Content Nom { get; set; }

        /// <summary>
        /// Istwert
        /// </summary>
        [PropertyDescription("Act", "", "")]
        public Content Act { get; set; }

        /// <summary>
        /// Toleranzabweichung
        /// </summary>
        [PropertyDescription("Dev", "", "")]
        public Content Dev { get; set; }

        /// <summary>
        /// Istzeit
        /// </summary>
        [PropertyDescription("TAct", "", "")]
        public Content TAct { get; set; }

        /// <summary>
        /// Istzeit im letzten Schritt
        /// </summary>
        [PropertyDescription("TActFinalStep", "", "")]
        public Content TActFinalStep { get; set; }

        /// <summary>
        /// trigger condition
        /// </summary>
        public Trigger TrigCondition { get; private set; }

        /// <summary>
        /// Gibt an ob ein Wert im result vorhanden ist
        /// </summary>
        public bool HaveData
        {
            get
            {
                // True as soon as Name, RampState, Condition or Signal is non-empty, Nom, DevMinus
                // or DevPlus is non-zero, or the comment has text; for example Nom at 0.5 with
                // everything else empty gives true. The measured Act, Dev and time contents do not
                // count.
                return Name != "" ||
                       RampState != "" ||
                       Condition != "" ||
                       Signal != "" ||
                       Nom.Value != 0 ||
                       DevMinus.Value != 0 ||
                       DevPlus.Value != 0 ||
                       Comment.ToString()!="";
            }
        }
        #endregion

        #region: Methods
        
        /// <summary>
        /// Loescht die erechneten Ergebnise sodas es neu gerechnet werden kann
        /// </summary>
        public override void ClearResult()
        {
            // Marks each measured content with NumberWithEmptyandNowIsEmpty; Nom and the trigger
            // are left untouched.
            Act.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            TAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            TActFinalStep.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            // The state is reset after the measured contents, so the object reads as not tested.
            State = TestState.Not_Tested;
        }

        /// <summary>
        /// Kopiert ein AssessmentData in dieses
        /// </summary>
        /// <param name="other">das Object das kopiert werden soll</param>
        public override void Copy(AssessmentData other)
        {
            // Base members are copied first; other must be a RampAssessmentData, or the 'as' cast
            // gives null and the next line throws NullReferenceException.
            base.Copy(other);
            RampState = (other as RampAssessmentData).RampState;
            Condition = (other as RampAssessmentData).Condition;           
            Signal = (other as RampAssessmentData).Signal;
            SignalType = (other as RampAssessmentData).SignalType;
            // Contents are copied into the existing instances rather than replaced, so references
            // held elsewhere keep pointing at this object's contents.
            Nom.Copy((other as RampAssessmentData).Nom);
            Act.Copy((other as RampAssessmentData).Act);
            Dev.Copy((other as RampAssessmentData).Dev);
            TAct.Copy((other as RampAssessmentData).TAct);
            TActFinalStep.Copy((other as RampAssessmentData).TActFinalStep);
            // The trigger condition is copied into the existing Trigger in the same way.
            TrigCondition.Copy((other as RampAssessmentData).TrigCondition);
        }


        /// <summary>
        /// Erzeugt eine Kopie von sich selbst
        /// </summary>
        /// <returns>Gibt die kopie zurück</returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone owns cloned contents and a cloned
            // trigger.
            return new RampAssessmentData(this);
        }

        /// <summary>
        /// Forwards a hardware change to the trigger, the part built here with HardwareData.
        /// </summary>
        public void UpdateHardwareChange()
        {
            TrigCondition.UpdateHardwareChange();
        }


        /// <summary>
        /// Gibt alle LinkToXRioReport zurück
        /// </summary>
        /// <returns>Liste mit allen LinkToXRioReport</returns>
        public override IEnumerable<LinkToXRioReport> GetLinkRefrences()
        {
            // The string is the path prefix passed to Utilities.LinkToXRioReport for the link
            // entries returned.
            return Utilities.LinkToXRioReport(this, "MeasurmentView / Ramp-Assessment /");
        }

        /// <summary>
        /// Setzt das Format für Nom, DevMinus, DevPlus, Act und Dev.
        /// </summary>
        /// <param name="formatType">FormatType.</param>
        private void SetFormatTypeOf_Nom_DevMinus_DevPlus_Act_Dev(FormatTypes formatType)
        {
            // Nom, DevMinus, DevPlus and Act share the given format so they show the same unit.
            Nom.FormatType = formatType;
            DevMinus.FormatType = formatType;
            DevPlus.FormatType = formatType;
            Act.FormatType = formatType;
            // Dev defaults to Percent_Dev and takes formatType only when Nom is 0 by
            // Mathematics.IsEqual with 4 as its third argument, since a percentage of a zero
            // nominal is undefined. For example Nom 230 with Time gives Dev Percent_Dev, while Nom
            // 0 gives Dev Time. Nom.Value is read at call time, so Nom has to be loaded first.
            Dev.FormatType = FormatTypes.Percent_Dev;
            if (Mathematics.IsEqual(Nom.Value, 0, 4))
            {
                Dev.FormatType = formatType;
            }
        }

        /// <summary>
        /// Disposes TAct, Nom, Act and Dev in that order and sets each to null, then disposes the
        /// base; there are no null checks, so a second call throws at TAct.Dispose and the catch
        /// swallows it before base.Dispose runs again.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                TAct.Dispose();
                TAct = null;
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
            }
        }

        /// <summary>
        /// Gibt ein XML Object zurück
        /// </summary>
        /// <returns>XML Object</returns>
        public override XElement GetXml(bool forReport = false)
        {
            // The root name must match the name LoadXml checks before reading anything.
            XElement xmlElement = new XElement("RampAssessmentData");
            // The base part is nested as a child element, which LoadXml hands back to
            // base.LoadXml.
            xmlElement.Add(base.GetXml(false));
            xmlElement.Add(new XElement("RampState", RampState));
            xmlElement.Add(new XElement("Condition", Condition));
            xmlElement.Add(new XElement("Signal", Signal));
            xmlElement.Add(new XElement("SignalType", SignalType));
            // Each Content's XML is wrapped in an element named after the property; LoadXml
            // unwraps it through FirstNode.
            xmlElement.Add(new XElement("Nom", Nom.GetXml(false)));
            xmlElement.Add(new XElement("Act", Act.GetXml(false)));
            xmlElement.Add(new XElement("Dev", Dev.GetXml(false)));
            xmlElement.Add(new XElement("TAct", TAct.GetXml(false)));
            xmlElement.Add(new XElement("TActFinalStep", TActFinalStep.GetXml(false)));
            xmlElement.Add(new XElement("TrigCondition", TrigCondition.GetXml(false)));
            // Written last and taken from Nom, whose format
            // SetFormatTypeOf_Nom_DevMinus_DevPlus_Act_Dev keeps in step with the others; on load
            // it is applied after Nom has been read, so the Dev choice sees the loaded nominal.
            xmlElement.Add(new XElement("FormatType", Nom.FormatType));

            return xmlElement;
        }

        /// <summary>
        /// Lädt die Daten aus einem XElement
        /// </summary>
        /// <param name="xElement">Aus diesem XElement werden die Daten geladen</param>
        public override void LoadXml(XElement xElement)
        {
            // Used both as the expected root name and as the source label on every ErrorWarning
            // raised here.
            string threadName = "RampAssessmentData";
            try
            {
                // The root must be exactly RampAssessmentData with no namespace; otherwise nothing
                // is loaded and an Invalid element warning is added.
                if (xElement.Name == threadName)
                {
                    // Each child node is cast to XElement, so a text or comment node throws, the
                    // catch adds one warning, and later children are skipped while earlier ones
                    // keep their loaded values.
                    for (XElement attribute = (XElement)xElement.FirstNode; attribute != null; attribute = (XElement)attribute.NextNode)
                    {
                        // Name.ToString includes any namespace in braces, so unlike a LocalName
                        // match, a namespaced child falls through to the default case.
                        switch (attribute.Name.ToString())
                        {
                            case "AssessmentData": base.LoadXml(attribute); break;
                            case "Name": Name = attribute.Value; break;
                            case "RampState": RampState = attribute.Value; break;
                            case "Condition": Condition = attribute.Value; break;
                            case "Signal":
                                // Handles a signal stored as name->type. For example "Ua->Phase"
                                // gives Signal "Ua" and the Phase description; "Ua->" or
                                // "Ua->Other" gives Signal "Ua" with SignalType left at Amplitude.
                                if (attribute.Value.Contains("->"))
                                {
                                    string[] sigArr = attribute.Value.Split(new string[] { "->" }, StringSplitOptions.RemoveEmptyEntries);
                                    Signal = sigArr[0];
                                    //Neue Art wird direkt geladen, da wichtig für FormatType
                                    SignalType = AssessmentSignalType.Amplitude.GetDescription();
                                    // With only one part after the split, SignalType stays at the
                                    // Amplitude set just before.
                                    if (sigArr.Length > 1)
                                    {
                                        if (sigArr[1].ToString() == "Amplitude")
                                        {
                                            SignalType = AssessmentSignalType.Amplitude.GetDescription();
                                        }
                                        else if (sigArr[1].ToString() == "Phase")
                                        {
                                            SignalType = AssessmentSignalType.Phase.GetDescription();
                                        }
                                        else if (sigArr[1].ToString() == "Frequency")
                                        {
                                            SignalType = AssessmentSignalType.Freq.GetDescription();
                                        }
                                        else if (sigArr[1].ToString() == "Real")
                                        {
                                            SignalType = AssessmentSignalType.Real.GetDescription();
                                        }
                                        else if (sigArr[1].ToString() == "Imaginary")
                                        {
                                            SignalType = AssessmentSignalType.Imaginary.GetDescription();
                                        }
                                        //Alte Art, wird später beim Laden des Unit/FormatType ersetzt, wenn vorhanden.
                                        else if (sigArr[1].ToString() == "P2")
                                        {
                                            SignalType = AssessmentSignalType.Amplitude.GetDescription();
                                        }
                                        else if (sigArr[1].ToString() == "P3")
                                        {
                                            SignalType = AssessmentSignalType.Amplitude.GetDescription();
                                        }
                                        else if (sigArr[1].ToString() == "Q1")
                                        {
                                            SignalType = AssessmentSignalType.Amplitude.GetDescription();
                                        }
                                        else if (sigArr[1].ToString() == "Q2")
                                        {
                                            SignalType = AssessmentSignalType.Amplitude.GetDescription();
                                        }
                                        else if (sigArr[1].ToString() == "Q3")
                                        {
                                            SignalType = AssessmentSignalType.Amplitude.GetDescription();
                                        }
                                    }
                                }
                                else
                                {
                                    // Without "->", the whole text becomes Signal and SignalType
                                    // keeps its current value.
                                    Signal = attribute.Value;
                                }
                                break;
                            // A SignalType element replaces whatever the Signal case derived;
                            // GetXml writes it after Signal, so the stored type wins.
                            case "SignalType": SignalType = attribute.Value; break;
                            case "Nom": Nom.LoadXml(attribute.FirstNode as XElement); break;
                            // DevMinus and DevPlus are accepted here although this class's GetXml
                            // does not write them.
                            case "DevMinus": DevMinus.LoadXml(attribute.FirstNode as XElement); break;
                            case "DevPlus": DevPlus.LoadXml(attribute.FirstNode as XElement); break;
                            case "Act": Act.LoadXml(attribute.FirstNode as XElement); break;
                            case "Dev": Dev.LoadXml(attribute.FirstNode as XElement); break;
                            // Enum.Parse throws on a name that is not a TestState member, ending
                            // the load through the catch.
                            case "Result": State = (TestState)Enum.Parse(typeof(TestState), attribute.Value); break;
                            case "TAct": TAct.LoadXml(attribute.FirstNode as XElement); break;
                            case "TActFinalStep": TActFinalStep.LoadXml(attribute.FirstNode as XElement); break;
                            case "TrigCondition": TrigCondition.LoadXml(attribute.FirstNode as XElement); break;
                            case "LinkManager":
                                LinkToXRioManager lm = new LinkToXRioManager();
                                lm.LoadXml(attribute.FirstNode as XElement);
                                Utilities.SetLink(this, lm);
                                break;
                            // An empty or whitespace unit falls back to NoUnit_Double; otherwise
                            // Nom maps the unit text to a format, and the result is applied to all
                            // five contents.
                            case "Unit":
                                string unit = attribute.Value;
                                FormatTypes formatType = FormatTypes.NoUnit_Double;
                                if (!string.IsNullOrWhiteSpace(unit))
                                {
                                    formatType = Nom.GetFormatTypeByStringUnit(unit);
                                }
                                SetFormatTypeOf_Nom_DevMinus_DevPlus_Act_Dev(formatType);
                                break;
                            case "FormatType":
                                // A name that is not a FormatTypes member throws here and ends the
                                // load through the catch.
                                FormatTypes type = (FormatTypes)Enum.Parse(typeof(FormatTypes), attribute.Value);
                                SetFormatTypeOf_Nom_DevMinus_DevPlus_Act_Dev(type);

                                break;
                            case "Comment": Comment.LoadXml(attribute.FirstNode as XElement); break;

                            // Unknown children are recorded and skipped; loading carries on with
                            // the next sibling.
                            default: ErrorWarnings.Add(new ErrorWarning("Unknown element", threadName, attribute.Name.LocalName, Utilities.GetPath(attribute))); break;
                        }
                    }
                }
                else
                {
                    // Reached when the root has another name; the object is left unchanged.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", threadName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement)));
                }
            }
            catch
            {
                // Reached on any exception, including a null xElement, which fails at the name
                // check; the null tests keep building the warning from throwing again.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", threadName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement)));
            }
        }

        /// <summary>
        /// Löscht alle fehler.
        /// </summary>
        public override void ClearErrors()
        {
            // Clears the errors of TAct, Nom, Act and Dev, then those of the base class.
            TAct.ClearErrors();
            Nom.ClearErrors();
            Act.ClearErrors();
            Dev.ClearErrors();
            base.ClearErrors();
        }

        /// <summary>
        /// Gibt alle Fehler und Warnungen zurueck.
        /// </summary>
        /// <returns>Fehler und Warnungen</returns>
        public override List<ErrorWarning> GetErrors()
        {
            // Starts from a copy of ErrorWarnings so callers can change the returned list freely,
            // then appends the errors of TAct, Nom, Act, Dev and the base class in that order.
            var lst = new List<ErrorWarning>(ErrorWarnings);
            lst.AddRange(TAct.GetErrors());
            lst.AddRange(Nom.GetErrors());
            lst.AddRange(Act.GetErrors());
            lst.AddRange(Dev.GetErrors());
            lst.AddRange(base.GetErrors());
            
            return lst;
        }
        #endregion
    }
}
