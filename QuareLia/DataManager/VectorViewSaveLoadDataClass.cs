/*
 * Holds the display settings of a vector view: the view type and mode, on/off menu flags, four
 * numeric values, several colors, a time value and time display options. GetXml writes each
 * setting as a child of one element, and LoadXml reads such an element back by child name. Element
 * order therefore does not matter, and missing children keep their current values. Loading
 * problems are collected in ErrorWarnings instead of being thrown; callers read them with
 * GetErrors and reset them with ClearErrors. Defaults come from the constructor and InitData, and
 * Copy and the copy constructor transfer every setting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Clone for ICloneable goes through the copy constructor, which also passes the warnings
    /// through Utilities.Clone.
    /// </summary>
    public class VectorViewSaveLoadDataClass : IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        /// <summary>
        /// Element names come from nameof, while LoadXml matches string literals. Renaming a
        /// property therefore renames its element, and LoadXml's case labels must be changed to
        /// match, or saved values are reported as unknown.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var ret = new XElement(XName.Get(nameof(VectorViewSaveLoadDataClass)));

            // Enum values are written as their member names, the form Enum.Parse expects when
            // reading.
            ret.Add(new XElement(XName.Get(nameof(VectorViewType)), VectorViewType));
            ret.Add(new XElement(XName.Get(nameof(VectorViewMode)), VectorViewMode));
            // XElement writes bool values as lowercase true or false.
            ret.Add(new XElement(XName.Get(nameof(Menue_Optimize)), Menue_Optimize));
            ret.Add(new XElement(XName.Get(nameof(Menue_OutputValue)), Menue_OutputValue));
            ret.Add(new XElement(XName.Get(nameof(Menue_LineNeutral)), Menue_LineNeutral));
            ret.Add(new XElement(XName.Get(nameof(Menue_LineLine)), Menue_LineLine));
            ret.Add(new XElement(XName.Get(nameof(Menue_Symetrical)), Menue_Symetrical));
            ret.Add(new XElement(XName.Get(nameof(Menue_PowersSv)), Menue_PowersSv));
            ret.Add(new XElement(XName.Get(nameof(Menue_PowersSa)), Menue_PowersSa));
            ret.Add(new XElement(XName.Get(nameof(Menue_PowersSc)), Menue_PowersSc));
            ret.Add(new XElement(XName.Get(nameof(Menue_FaultValue)), Menue_FaultValue));
            ret.Add(new XElement(XName.Get(nameof(Menue_FaultImpedance)), Menue_FaultImpedance));
            ret.Add(new XElement(XName.Get(nameof(Menue_AngleForDirectional)), Menue_AngleForDirectional));
            ret.Add(new XElement(XName.Get(nameof(Menue_Differential)), Menue_Differential));
            ret.Add(new XElement(XName.Get(nameof(Menue_Distance)), Menue_Distance));
            ret.Add(new XElement(XName.Get(nameof(Menue_OverCurrent)), Menue_OverCurrent));
            ret.Add(new XElement(XName.Get(nameof(Menue_S_Bi)), Menue_S_Bi));
            ret.Add(new XElement(XName.Get(nameof(Menue_Voltages)), Menue_Voltages));
            ret.Add(new XElement(XName.Get(nameof(Menue_Currents)), Menue_Currents));
            ret.Add(new XElement(XName.Get(nameof(Menue_Powers)), Menue_Powers));
            ret.Add(new XElement(XName.Get(nameof(Menue_Residuals)), Menue_Residuals));
            ret.Add(new XElement(XName.Get(nameof(Menue_TextofCircle)), Menue_TextofCircle));
            ret.Add(new XElement(XName.Get(nameof(Menue_TextofVectors)), Menue_TextofVectors));
            ret.Add(new XElement(XName.Get(nameof(Menue_Actual)), Menue_Actual));

            // Double values are written in the culture-independent XML number format.
            ret.Add(new XElement(XName.Get(nameof(txt_V)), txt_V));
            ret.Add(new XElement(XName.Get(nameof(txt_A)), txt_A));
            ret.Add(new XElement(XName.Get(nameof(txt_VA)), txt_VA));
            ret.Add(new XElement(XName.Get(nameof(txt_Ohm)), txt_Ohm));

            // Colors are saved as the signed 32-bit ARGB value; for example, Color.Navy becomes
            // -16777088. Reading restores the same ARGB but as an unnamed color, so a loaded color
            // is not equal to the named constant even though it draws the same.
            ret.Add(new XElement(XName.Get(nameof(Color_Background)), Color_Background.ToArgb()));
            ret.Add(new XElement(XName.Get(nameof(Color_Foreground)), Color_Foreground.ToArgb()));
            ret.Add(new XElement(XName.Get(nameof(Color_Helperline)), Color_Helperline.ToArgb()));

            ret.Add(new XElement(XName.Get(nameof(ShowVLLFromZero)), ShowVLLFromZero));
            ret.Add(new XElement(XName.Get(nameof(Time)), Time));
            ret.Add(new XElement(XName.Get(nameof(ShowTimeInSignalView)), ShowTimeInSignalView));
            ret.Add(new XElement(XName.Get(nameof(TimeColor)), TimeColor.ToArgb()));

            return ret;
        }

        /// <summary>
        /// Each recognised child overwrites one property, and unknown children add a warning while
        /// loading goes on. Any exception, such as null input, a bad enum name, a bad color number
        /// or a non-element child, is caught and recorded as one "Invalid element" warning, and the
        /// loop ends. Properties read before that point keep their new values; later ones keep
        /// their old values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // Used as the source name in every warning, whichever of the accepted root names was
            // read.
            const string elementName = "VectorViewSaveLoadDataClass";
            try
            {
                // Two spellings of the root name are accepted. Comparing the XName with a string
                // matches only an element without a namespace, so a namespaced root goes to the
                // "Invalid element" branch.
                if (xElement.Name == elementName || xElement.Name == "VectorVieSaveLoadDataClass")
                {
                    // Walks the child nodes directly. An empty element ends the loop at once; a
                    // non-element child, such as a comment or text, fails the cast and lands in
                    // the catch.
                    for (var subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                    {
                        switch (subElement.Name.LocalName)
                        {
                            // These names, down to Color_Arrows, are accepted and discarded
                            // without a warning, so files that hold them load quietly.
                            case "Menue_Z":
                                break;

                            case "Menue_TTR":
                                break;

                            case "Menue_Calculated":
                                break;

                            case "Color_Voltage":
                                break;

                            case "Color_Current":
                                break;

                            case "Color_Current2":
                                break;

                            case "Color_Power":
                                break;

                            case "Color_Z":
                                break;

                            case "Color_Arrows":
                                break;

                            case "VectorViewType":
                                // Enum.Parse is case-sensitive and throws on a name that is not in
                                // VectorViewTypes, which ends the whole load through the catch.
                                VectorViewType = (VectorViewTypes)Enum.Parse(typeof(VectorViewTypes), subElement.Value);
                                break;

                            case "VectorViewMode":
                                VectorViewMode = (VectorViewModes)Enum.Parse(typeof(VectorViewModes), subElement.Value);
                                break;

                            case "Menue_Optimize":
                                // Unlike the enum and color cases, bool and double values go
                                // through the ParseBool and ParseDouble helpers, which are given
                                // the class name and the warning list.
                                Menue_Optimize = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_OutputValue":
                                Menue_OutputValue = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_LineNeutral":
                                Menue_LineNeutral = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_LineLine":
                                Menue_LineLine = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_Symetrical":
                                Menue_Symetrical = subElement.ParseBool(elementName, ErrorWarnings);

                                break;

                            case "Menue_PowersSv":
                                Menue_PowersSv = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_PowersSa":
                                Menue_PowersSa = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_PowersSc":
                                Menue_PowersSc = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_FaultValue":
                                Menue_FaultValue = subElement.ParseBool(elementName, ErrorWarnings);

                                break;

                            case "Menue_FaultImpedance":
                                Menue_FaultImpedance = subElement.ParseBool(elementName, ErrorWarnings);

                                break;

                            case "Menue_AngleForDirectional":
                                Menue_AngleForDirectional = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_Distance":
                                Menue_Distance = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_Differential":
                                Menue_Differential = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_OverCurrent":
                                Menue_OverCurrent = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_S_Bi":
                                Menue_S_Bi = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_Voltages":
                                Menue_Voltages = subElement.ParseBool(elementName, ErrorWarnings);

                                break;

                            case "Menue_Currents":
                                Menue_Currents = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_Powers":
                                Menue_Powers = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_Residuals":
                                Menue_Residuals = subElement.ParseBool(elementName, ErrorWarnings);

                                break;

                            case "Menue_TextofCircle":
                                Menue_TextofCircle = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Menue_TextofVectors":
                                Menue_TextofVectors = subElement.ParseBool(elementName, ErrorWarnings);

                                break;

                            case "Menue_Actual":
                                Menue_Actual = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "txt_V":
                                txt_V = subElement.ParseDouble(elementName, ErrorWarnings);
                                break;

                            case "txt_A":
                                txt_A = subElement.ParseDouble(elementName, ErrorWarnings);
                                break;

                            case "txt_VA":
                                txt_VA = subElement.ParseDouble(elementName, ErrorWarnings);
                                break;

                            case "txt_Ohm":
                                txt_Ohm = subElement.ParseDouble(elementName, ErrorWarnings);
                                break;

                            case "Color_Background":
                                // int.Parse throws for text that is not a whole number in int
                                // range, and that aborts the rest of the load.
                                Color_Background = Color.FromArgb(int.Parse(subElement.Value));
                                break;

                            case "Color_Foreground":
                                Color_Foreground = Color.FromArgb(int.Parse(subElement.Value));
                                break;

                            case "Color_Helperline":
                                Color_Helperline = Color.FromArgb(int.Parse(subElement.Value));
                                break;

                            case "ShowVLLFromZero":
                                ShowVLLFromZero = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "Time":
                                Time = subElement.ParseDouble(elementName, ErrorWarnings);
                                break;

                            case "ShowTimeInSignalView":
                                ShowTimeInSignalView = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "TimeColor":
                                TimeColor = Color.FromArgb(int.Parse(subElement.Value));

                                break;

                            default:
                                // The warning carries the child name and its path, and the loop
                                // then goes on with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, subElement.Name.LocalName, subElement.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // A root with any other name is not read at all, so every setting keeps its
                    // current value.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement?.Name.LocalName ?? "", xElement?.GetPath() ?? "", ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // xElement may be null here, because a null argument throws at the first Name
                // access; the null-conditional operators then report an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement?.Name.LocalName ?? "", xElement?.GetPath() ?? "", ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            // Call this before LoadXml when only the warnings of the next load are wanted; LoadXml
            // itself only appends.
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list holding the same warning objects, so adding to or removing from
            // the result leaves ErrorWarnings unchanged.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #region Constructors

        /// <summary>
        /// Sets the Primary type, the Normal mode and a Time of 0 here, because InitData does not
        /// touch these values; the other defaults come from InitData.
        /// </summary>
        public VectorViewSaveLoadDataClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            VectorViewType = VectorViewTypes.Primary;
            VectorViewMode = VectorViewModes.Normal;
            Time = 0;
            InitData();
        }

        /// <summary>
        /// Copies every setting from other one by one, and passes the warning list through
        /// Utilities.Clone, which Copy does not do. other must not be null.
        /// </summary>
        public VectorViewSaveLoadDataClass(VectorViewSaveLoadDataClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            VectorViewType = other.VectorViewType;
            VectorViewMode = other.VectorViewMode;

            Menue_Optimize = other.Menue_Optimize;
            Menue_OutputValue = other.Menue_OutputValue;
            Menue_S_Bi = other.Menue_S_Bi;

            Menue_LineNeutral = other.Menue_LineNeutral;
            Menue_LineLine = other.Menue_LineLine;
            Menue_Symetrical = other.Menue_Symetrical;

            Menue_PowersSv = other.Menue_PowersSv;
            Menue_PowersSa = other.Menue_PowersSa;
            Menue_PowersSc = other.Menue_PowersSc;

            Menue_FaultValue = other.Menue_FaultValue;
            Menue_FaultImpedance = other.Menue_FaultImpedance;

            Menue_AngleForDirectional = other.Menue_AngleForDirectional;
            Menue_Distance = other.Menue_Distance;
            Menue_Differential = other.Menue_Differential;
            Menue_OverCurrent = other.Menue_OverCurrent;

            Menue_Voltages = other.Menue_Voltages;
            Menue_Currents = other.Menue_Currents;
            Menue_Powers = other.Menue_Powers;
            Menue_Residuals = other.Menue_Residuals;
            Menue_TextofCircle = other.Menue_TextofCircle;
            Menue_TextofVectors = other.Menue_TextofVectors;
            Menue_Actual = other.Menue_Actual;

            txt_V = other.txt_V;
            txt_A = other.txt_A;
            txt_VA = other.txt_VA;
            txt_Ohm = other.txt_Ohm;

            Color_Background = other.Color_Background;
            Color_Foreground = other.Color_Foreground;
            Color_Helperline = other.Color_Helperline;

            ShowVLLFromZero = other.ShowVLLFromZero;

            Time = other.Time;
            ShowTimeInSignalView = other.ShowTimeInSignalView;
            TimeColor = other.TimeColor;
        }

        ~VectorViewSaveLoadDataClass()
        {
        }

        #endregion Constructors

        #region Properties

        // Conainer für die Anzeige der Fehler beim Einlesen der App-spezifischen Daten
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Written by member name and read back with Enum.Parse, so renaming a VectorViewTypes
        /// member makes saved files fail at this value.
        /// </summary>
        public VectorViewTypes VectorViewType { get; set; }

        public VectorViewModes VectorViewMode { get; set; }

        public bool Menue_Optimize { get; set; }

        public bool Menue_OutputValue { get; set; }

        public bool Menue_LineNeutral { get; set; }

        // Schaltet die Leiter-Leiter-Spannungen an
        public bool Menue_LineLine { get; set; }

        public bool Menue_Symetrical { get; set; }

        public bool Menue_PowersSv { get; set; }

        public bool Menue_PowersSa { get; set; }
        public bool Menue_PowersSc { get; set; }

        public bool Menue_FaultValue { get; set; }

        public bool Menue_FaultImpedance { get; set; }

        public bool Menue_AngleForDirectional { get; set; }

        public bool Menue_Distance { get; set; }

        public bool Menue_Differential { get; set; }

        public bool Menue_OverCurrent { get; set; }

        public bool Menue_S_Bi { get; set; }

        public bool Menue_Voltages { get; set; }

        // Schaltet die Ströme an
        public bool Menue_Currents { get; set; }

        // Schaltet die Wirk-, Blind- und Scheinleistung ein
        public bool Menue_Powers { get; set; }

        public bool Menue_Residuals { get; set; }

        public bool Menue_TextofCircle { get; set; }

        public bool Menue_TextofVectors { get; set; }

        public bool Menue_Actual { get; set; }

        /// <summary>
        /// The four txt_ values are plain doubles; InitData sets them to 80, 1, 0.0000001 and
        /// 0.0000001, and nothing here limits their range.
        /// </summary>
        public double txt_V { get; set; }

        public double txt_A { get; set; }

        public double txt_VA { get; set; }

        public double txt_Ohm { get; set; }

        // Background Farbe
        public Color Color_Background { get; set; }

        // Vordergrund Farbe
        public Color Color_Foreground { get; set; }

        public Color Color_Helperline { get; set; }

        // Zeige VLLs auch bei Kurszhluss mit Ref Null
        public bool ShowVLLFromZero { get; set; }

        /// <summary>
        /// Not reset by InitData; only the default constructor sets it to 0.
        /// </summary>
        public double Time { get; set; }

        //Zeige Zeit mit im Signalverlauf
        public bool ShowTimeInSignalView { get; set; }

        //Farbe der Zeit Anzeige
        public Color TimeColor { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Restores the menu flags, the four numeric values, the three view colors,
        /// ShowTimeInSignalView and TimeColor. VectorViewType, VectorViewMode, Time and
        /// ShowVLLFromZero are left as they are, so calling this on a loaded object keeps those
        /// four values.
        /// </summary>
        public void InitData()
        {
            // Only the optimize, output value, circle text, vector text and actual flags default
            // to true; every other menu flag starts false.
            Menue_Optimize = true;
            Menue_OutputValue = true;
            Menue_LineNeutral = false;
            Menue_LineLine = false;
            Menue_Symetrical = false;
            Menue_PowersSv = false;
            Menue_PowersSa = false;
            Menue_PowersSc = false;
            Menue_FaultValue = false;
            Menue_FaultImpedance = false;
            Menue_AngleForDirectional = false;
            Menue_Differential = false;
            Menue_Distance = false;
            Menue_OverCurrent = false;
            Menue_S_Bi = false;
            Menue_Voltages = false;
            Menue_Currents = false;
            Menue_Powers = false;
            Menue_Residuals = false;
            Menue_TextofCircle = true;
            Menue_TextofVectors = true;
            Menue_Actual = true;
            txt_V = 80;
            txt_A = 1;
            txt_VA = 0.0000001;
            txt_Ohm = 0.0000001;
            // Default colors come from shared Constants. Changing those constants alters new
            // objects but not saved files, which hold explicit ARGB numbers.
            Color_Background = Constants.VectorFillColor;
            Color_Foreground = Constants.VectorFontColor;
            Color_Helperline = Constants.VectorMajorColor;
            ShowTimeInSignalView = false;
            // Color.Navy is saved as -16777088 by GetXml.
            TimeColor = Color.Navy;
        }

        /// <summary>
        /// Overwrites every setting with the values of other but leaves this object's ErrorWarnings
        /// untouched. other must not be null.
        /// </summary>
        public void Copy(VectorViewSaveLoadDataClass other)
        {
            VectorViewType = other.VectorViewType;
            VectorViewMode = other.VectorViewMode;

            Menue_Optimize = other.Menue_Optimize;
            Menue_OutputValue = other.Menue_OutputValue;
            Menue_S_Bi = other.Menue_S_Bi;

            Menue_LineNeutral = other.Menue_LineNeutral;
            Menue_LineLine = other.Menue_LineLine;
            Menue_Symetrical = other.Menue_Symetrical;

            Menue_PowersSv = other.Menue_PowersSv;
            Menue_PowersSa = other.Menue_PowersSa;
            Menue_PowersSc = other.Menue_PowersSc;

            Menue_FaultValue = other.Menue_FaultValue;
            Menue_FaultImpedance = other.Menue_FaultImpedance;

            Menue_AngleForDirectional = other.Menue_AngleForDirectional;
            Menue_Distance = other.Menue_Distance;
            Menue_Differential = other.Menue_Differential;
            Menue_OverCurrent = other.Menue_OverCurrent;

            Menue_Voltages = other.Menue_Voltages;
            Menue_Currents = other.Menue_Currents;
            Menue_Powers = other.Menue_Powers;
            Menue_Residuals = other.Menue_Residuals;
            Menue_TextofCircle = other.Menue_TextofCircle;
            Menue_TextofVectors = other.Menue_TextofVectors;
            Menue_Actual = other.Menue_Actual;

            txt_V = other.txt_V;
            txt_A = other.txt_A;
            txt_VA = other.txt_VA;
            txt_Ohm = other.txt_Ohm;

            Color_Background = other.Color_Background;
            Color_Foreground = other.Color_Foreground;
            Color_Helperline = other.Color_Helperline;

            ShowVLLFromZero = other.ShowVLLFromZero;

            Time = other.Time;
            ShowTimeInSignalView = other.ShowTimeInSignalView;
            TimeColor = other.TimeColor;
        }

        /// <summary>
        /// Returns object, as ICloneable requires, so callers cast the result back to
        /// VectorViewSaveLoadDataClass.
        /// </summary>
        public object Clone()
        {
            return new VectorViewSaveLoadDataClass(this);
        }

        /// <summary>
        /// Empties the warning list but keeps the object usable: the settings stay, and a later
        /// LoadXml can still add warnings.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The empty catch keeps Dispose from throwing, for example when ErrorWarnings was
                // set to null through its public setter.
                ErrorWarnings.Clear();
            }
            catch
            {
            }
        }

        #endregion Public Methods
    }
}
