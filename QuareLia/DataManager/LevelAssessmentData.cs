/*
 * Holds the expectations and result of a level assessment: a state name, a time tolerance and
 * eight trip conditions, on top of the members shared through AssessmentData. The public
 * constructor builds the Content objects first and refreshes XRIO links last. The copy constructor
 * and Clone produce an independent object with its own cloned contents, while Copy overwrites an
 * existing object in place. GetXml and LoadXml form a round trip in which each Content is wrapped
 * in a named element and each trip is written as its enum name. Errors are collected from this
 * object's ErrorWarnings, then the Tolerance content, then the base class.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Assessment die ergebnisse fuer diese art von test tragen
    /// </summary>
    public class LevelAssessmentData : AssessmentData
    {
        #region: Constructor, destuctor

        /// <summary>
        /// Outside code cannot use parameterless construction, so callers must use the constructor
        /// that supplies XRIO data and settings, or the copy constructor.
        /// </summary>
        private LevelAssessmentData()
        {

        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="xRioData">Die xRio-Daten</param>
        /// <param name="hardwareData">Die Hardwaredaten</param>
        public LevelAssessmentData(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData,  globalSetting, hardwareData)
        {
            // StateNameContent has to exist before anything touches StateName, because that
            // property's getter and setter both forward to this Content and would throw on null.
            StateNameContent = new Content("",XRioData, true);
            // Tolerance is time-formatted and is the only content in this class flagged
            // CanLinkToXRIO with the shared link menu items, so its value can come from an XRIO
            // link.
            Tolerance = new Content(GlobalSetting, FormatTypes.Time, XRioData)
            {
                Tag = "Tolerance",
                CanLinkToXRIO = true,
                MenuItemNames = Constants.LinkToXrioContexMenuItems,
                Lable = "Tolerance"
            };
            // Every trip starts as _X; together with an empty comment this keeps HaveData false
            // until a trip or a comment is set.
            Trip1 = LevelAssessmentTriggerConditions._X;
            Trip2 = LevelAssessmentTriggerConditions._X;
            Trip3 = LevelAssessmentTriggerConditions._X;
            Trip4 = LevelAssessmentTriggerConditions._X;
            Trip5 = LevelAssessmentTriggerConditions._X;
            Trip6 = LevelAssessmentTriggerConditions._X;
            Trip7 = LevelAssessmentTriggerConditions._X;
            Trip8 = LevelAssessmentTriggerConditions._X;
            // Runs last so that Utilities.UpdateValueByLink receives the fully built object,
            // including Tolerance.
            UpdateLinks();
        }


        /// <summary>
        /// Copy Konstruktor
        /// </summary>
        /// <param name="other">Das andere Objekt</param>
        public LevelAssessmentData(LevelAssessmentData other)
            : base(other)
        {
            // Any Content already present is disposed before a clone replaces it; the
            // null-conditional covers the case where none was created.
            StateNameContent?.Dispose();
            StateNameContent = other.StateNameContent.Clone();
            // Goes through the setter, which writes the other object's text into SText of the
            // clone just made.
            StateName = other.StateName;
            Tolerance?.Dispose();
            // Cloning instead of sharing the reference means later edits to either object's
            // Tolerance do not reach the other.
            Tolerance = other.Tolerance.Clone();
            Trip1 = other.Trip1;
            Trip2 = other.Trip2;
            Trip3 = other.Trip3;
            Trip4 = other.Trip4;
            Trip5 = other.Trip5;
            Trip6 = other.Trip6;
            Trip7 = other.Trip7;
            Trip8 = other.Trip8;
        }


        /// <summary>
        /// Destruktor
        /// </summary>
        ~LevelAssessmentData()
        {
        }


        #endregion

        #region: Properties


        /// <summary>
        /// Der Zustand fuer den es gueltig ist
        /// Bereiche werden mit einem spalte (:) getrennt wobei es keinen Leerzeischen dazwischen sein darf
        /// </summary>
        [PropertyDescription("StateName", "", "")]
        public string StateName
        {
            get
            {
                return StateNameContent.ToString();
            }
            set
            {
                StateNameContent.SText = value;
            }
        }

        /// <summary>
        /// Der Zustand fuer den es gueltig ist
        /// Bereiche werden mit einem spalte (:) getrennt wobei es keinen Leerzeischen dazwischen sein darf
        /// </summary>
        [PropertyDescription("StateName", "", "")]
        public Content StateNameContent { get; set; }


        /// <summary>
        /// Toleranz
        /// </summary>
        [PropertyDescription("Tolerance", "", "")]
        public Content Tolerance { get; set; }

        /// <summary>
        /// 1. Auslösung
        /// </summary>
        [PropertyDescription("Trip1", "", "")]
        public LevelAssessmentTriggerConditions Trip1 { get; set; }

        /// <summary>
        /// 2. Auslösung
        /// </summary>
        [PropertyDescription("Trip2", "", "")]
        public LevelAssessmentTriggerConditions Trip2 { get; set; }

        /// <summary>
        /// 3. Auslösung
        /// </summary>
        [PropertyDescription("Trip3", "", "")]
        public LevelAssessmentTriggerConditions Trip3 { get; set; }

        /// <summary>
        /// 4. Auslösung
        /// </summary>
        [PropertyDescription("Trip4", "", "")]
        public LevelAssessmentTriggerConditions Trip4 { get; set; }

        /// <summary>
        /// 5. Auslösung
        /// </summary>
        [PropertyDescription("Trip5", "", "")]
        public LevelAssessmentTriggerConditions Trip5 { get; set; }

        /// <summary>
        /// 6. Auslösung
        /// </summary>
        [PropertyDescription("Trip6", "", "")]
        public LevelAssessmentTriggerConditions Trip6 { get; set; }

        /// <summary>
        /// 7. Auslösung
        /// </summary>
        [PropertyDescription("Trip7", "", "")]
        public LevelAssessmentTriggerConditions Trip7 { get; set; }

        /// <summary>
        /// 8. Auslösung
        /// </summary>
        [PropertyDescription("Trip8", "", "")]
        public LevelAssessmentTriggerConditions Trip8 { get; set; }

        /// <summary>
        /// Zeigt an ober ein sinnvolles Ergebnis da ist.
        /// </summary>
        public bool HaveData
        {
            get
            {
                // True when at least one trip differs from _X or the comment text is non-empty;
                // for example Trip3 alone set to a value other than _X gives true, while all eight
                // at _X with Comment.SText equal to "" gives false.
                return (Trip1 != LevelAssessmentTriggerConditions._X ||
                        Trip2 != LevelAssessmentTriggerConditions._X ||
                        Trip3 != LevelAssessmentTriggerConditions._X ||
                        Trip4 != LevelAssessmentTriggerConditions._X ||
                        Trip5 != LevelAssessmentTriggerConditions._X ||
                        Trip6 != LevelAssessmentTriggerConditions._X ||
                        Trip7 != LevelAssessmentTriggerConditions._X ||
                        Trip8 != LevelAssessmentTriggerConditions._X ||
                        Comment.SText != "");
            }
        }

        /// <summary>
        /// Exposes the eight trips by index, Trip1 at index 0 through Trip8 at index 7.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<LevelAssessmentTriggerConditions> Trips
        {
            get
            {
                // A new list is built on every read, so the returned collection is a snapshot:
                // assigning Trip1 afterwards does not change a collection fetched earlier.
                return new List<LevelAssessmentTriggerConditions>() { Trip1, Trip2, Trip3, Trip4, Trip5, Trip6, Trip7, Trip8 }.AsReadOnly();
            }
        }

        #endregion

        #region: Methods


        /// <summary>
        /// Aktualisiert alle links.
        /// </summary>
        public override void UpdateLinks()
        {
            // Link resolution is delegated to Utilities with the whole object, which is why the
            // constructor calls this only after Tolerance exists.
            Utilities.UpdateValueByLink(this);
        }


        /// <summary>
        /// Loescht die erechneten Ergebnise sodas es neu gerechnet werden kann
        /// </summary>
        public override void ClearResult()
        {
            // Only the state is reset; Tolerance, StateName and all eight trips keep their values.
            State = TestState.Not_Tested;
        }

        /// <summary>
        /// Kopiert ein AssessmentData in dieses
        /// </summary>
        /// <param name="other">das Object das kopiert werden soll</param>
        public override void Copy(AssessmentData other)
        {
            // Base members are copied first, then this class's members.
            base.Copy(other);
            // other must be a LevelAssessmentData, since the 'as' cast gives null for any other
            // type and this line would then throw NullReferenceException. Unlike the copy
            // constructor, the existing Content instances are kept and filled from other, so
            // references to them held elsewhere stay valid.
            StateNameContent.Copy((other as LevelAssessmentData).StateNameContent);
            Tolerance.Copy((other as LevelAssessmentData).Tolerance);
            // Assigned after the content copy, so the text ends up as other's StateName.
            StateName = (other as LevelAssessmentData).StateName;
            Trip1 = (other as LevelAssessmentData).Trip1;
            Trip2 = (other as LevelAssessmentData).Trip2;
            Trip3 = (other as LevelAssessmentData).Trip3;
            Trip4 = (other as LevelAssessmentData).Trip4;
            Trip5 = (other as LevelAssessmentData).Trip5;
            Trip6 = (other as LevelAssessmentData).Trip6;
            Trip7 = (other as LevelAssessmentData).Trip7;
            Trip8 = (other as LevelAssessmentData).Trip8;
        }


        /// <summary>
        /// Erzeugt eine Kopie von sich selbst
        /// </summary>
        /// <returns>Gibt die kopie zurück</returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so the returned object has its own cloned Content
            // objects rather than shared ones.
            return new LevelAssessmentData(this);
        }


        /// <summary>
        /// Gibt alle LinkToXRioReport zurück
        /// </summary>
        /// <returns>Liste mit allen LinkToXRioReport</returns>
        public override IEnumerable<LinkToXRioReport> GetLinkRefrences()
        {
            // The string is the path prefix passed to Utilities.LinkToXRioReport for the link
            // entries returned.
            return Utilities.LinkToXRioReport(this, "MeasurmentView / Level-Assessment /");
        }

        /// <summary>
        /// Disposes Tolerance and sets it to null, so a second call skips it; any exception from
        /// this or from base.Dispose is swallowed. After disposal, members that read Tolerance,
        /// such as GetXml, ClearErrors or GetErrors, throw NullReferenceException.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (Tolerance != null)
                {
                    Tolerance.Dispose();
                    Tolerance = null;
                }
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
            XElement xmlElement = new XElement("LevelAssessmentData");
            // The base part is nested as a child element; LoadXml hands a child named
            // AssessmentData back to base.LoadXml.
            xmlElement.Add(base.GetXml(false));
            xmlElement.Add(new XElement("StateName", StateName));
            // State is stored under the name Result and read back by the Result case of LoadXml.
            xmlElement.Add(new XElement("Result", State));
            // The content's XML is wrapped in a Tolerance element; LoadXml unwraps it again
            // through FirstNode.
            xmlElement.Add(new XElement("Tolerance", Tolerance.GetXml(false)));
            // Each trip is written as its enum name, which Enum.Parse in LoadXml turns back into
            // the value.
            xmlElement.Add(new XElement("Trip1", Trip1));
            xmlElement.Add(new XElement("Trip2", Trip2));
            xmlElement.Add(new XElement("Trip3", Trip3));
            xmlElement.Add(new XElement("Trip4", Trip4));
            xmlElement.Add(new XElement("Trip5", Trip5));
            xmlElement.Add(new XElement("Trip6", Trip6));
            xmlElement.Add(new XElement("Trip7", Trip7));
            xmlElement.Add(new XElement("Trip8", Trip8));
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
            string threadName = "LevelAssessmentData";
            try
            {
                // The XName is compared with a string through implicit conversion, so the root
                // must be exactly LevelAssessmentData with no namespace; any other root leaves
                // every value unchanged and adds an Invalid element warning.
                if (xElement.Name == threadName)
                {
                    // Children are walked node by node and each node is cast to XElement, so a
                    // text or comment node between elements throws InvalidCastException; the catch
                    // then records one Invalid element warning, later children are not read, and
                    // values loaded before keep their new state.
                    for (var attribute = (XElement)xElement.FirstNode; attribute != null; attribute = (XElement)attribute.NextNode)
                    {
                        // Matching on LocalName lets a child in a namespace still reach its case.
                        switch (attribute.Name.LocalName)
                        {
                            case "AssessmentData": base.LoadXml(attribute); break;
                            case "StateName": StateName = attribute.Value; break;
                            // Enum.Parse throws on a name that is not a TestState member, which
                            // ends the load through the catch.
                            case "Result": State = (TestState)Enum.Parse(typeof(TestState), attribute.Value); break;
                            // The Content element sits one level below the Tolerance wrapper, as
                            // GetXml writes it.
                            case "Tolerance": Tolerance.LoadXml(attribute.FirstNode as XElement); break;
                            case "Trip1": Trip1 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), attribute.Value); break;
                            case "Trip2": Trip2 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), attribute.Value); break;
                            case "Trip3": Trip3 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), attribute.Value); break;
                            case "Trip4": Trip4 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), attribute.Value); break;
                            case "Trip5": Trip5 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), attribute.Value); break;
                            case "Trip6": Trip6 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), attribute.Value); break;
                            case "Trip7": Trip7 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), attribute.Value); break;
                            case "Trip8": Trip8 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), attribute.Value); break;
                            case "Comment": Comment.LoadXml(attribute.FirstNode as XElement); break;
                            case "LinkManager":
                                // A fresh manager is filled from the wrapped element and then
                                // applied to this object by Utilities.SetLink.
                                LinkToXRioManager lm = new LinkToXRioManager();
                                lm.LoadXml(attribute.FirstNode as XElement);
                                Utilities.SetLink(this, lm);
                                break;
                            // Unknown children are recorded and skipped; loading carries on with
                            // the next sibling.
                            default: ErrorWarnings.Add(new ErrorWarning("Unknown element", threadName, attribute.Name.LocalName, Utilities.GetPath(attribute))); break;
                        }
                    }
                }
                else
                {
                    // Reached when the root has another name; the element is left unchanged.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", threadName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement)));
                }
            }
            catch
            {
                // Reached on any exception, including a null xElement, which fails at the name
                // check; the null tests keep building the warning from throwing a second time.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", threadName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement)));
            }
        }

       /// <summary>
        /// Löscht alle fehler.
        /// </summary>
        public override void ClearErrors()
        {
            // Clears Tolerance's errors first, then those held by the base class.
            Tolerance.ClearErrors();
            base.ClearErrors();
        }

        /// <summary>
        /// Gibt alle Fehler und Warnungen zurueck.
        /// </summary>
        /// <returns>Fehler und Warnungen</returns>
        public override List<ErrorWarning> GetErrors()
        {
            // Starts from a copy of ErrorWarnings so callers can change the returned list without
            // touching the stored warnings, then appends Tolerance's and the base class's errors
            // in that order.
            var lst = new List<ErrorWarning>(ErrorWarnings);
            lst.AddRange(Tolerance.GetErrors());
            lst.AddRange(base.GetErrors());
            return lst;
        }
        #endregion
    }
}
