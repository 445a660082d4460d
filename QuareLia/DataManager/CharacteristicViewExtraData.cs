/*
 * Holds the settings of one characteristic view and saves them to, and restores them from, a
 * single XML element. The settings cover the axis range, display toggles, colours, the show and
 * Bold flag pairs, cursor pairing, fault type and circle reference. The parameterless constructor
 * fills in defaults, and the copy constructor and Clone duplicate an existing instance. GetXml
 * writes each setting as a named child of an ImpedanceSaveLoadDataClass element. LoadXml reads
 * such an element back child by child, leaves settings with no matching child unchanged, and
 * records problems in ErrorWarnings. Type is the only setting that notifies listeners, through
 * TypeChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Mostly automatic properties with no validation. Only Type has logic in its setter, and
    /// Dispose releases just the warning list.
    /// </summary>
    public class CharacteristicViewExtraData : IDisposable
    {
        /// <summary>
        /// Collects the warnings LoadXml records and is handed to the Utilities parse helpers.
        /// Dispose sets it to null, while LoadXml and the copy constructor use it as a list, so
        /// both expect it to still be set.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// A public delegate field rather than an event, so callers can use = to replace every
        /// subscriber or += to add one. The copy constructor does not carry it over, so a clone
        /// starts with no listeners.
        /// </summary>
        public EventHandler TypeChanged;
        /// <summary>
        /// Backing field for Type. The constructors and LoadXml write it directly, which changes
        /// the value without raising TypeChanged.
        /// </summary>
        CharacteristicViewTypes type;
        /// <summary>
        /// Raises TypeChanged with this instance as sender and an empty EventArgs, and does nothing
        /// when no handler is attached.
        /// </summary>
        private void onTypeChanged()
        {
            // The null check keeps the setter from throwing a NullReferenceException when nobody
            // is subscribed.
            if (TypeChanged != null)
                TypeChanged(this, new EventArgs());
        }
        /// <summary>
        /// The view type, whose setter notifies listeners only on a real change.
        /// </summary>
        public CharacteristicViewTypes Type
        {
            get
            {
                return type;
            }
            set
            {
                // Equal assignments are ignored. For example, setting Other while the type is
                // already Other raises no event, so handlers can set Type themselves without
                // looping forever.
                if (type != value)
                {
                    // The field is updated before the event fires, so handlers that read Type see
                    // the new value.
                    type = value;
                    onTypeChanged();
                }
            }
        }

        /// <summary>
        /// The visible axis range. The values are stored as given: neither these setters nor
        /// LoadXml checks that a minimum is below its maximum.
        /// </summary>
        public double ImpXmin { get; set; }
        public double ImpXmax { get; set; }
        public double ImpYmin { get; set; }
        public double ImpYmax { get; set; }
        /// <summary>
        /// ImpZoomMode and ImpPanMode are separate flags, and nothing in this class stops both from
        /// being true at once.
        /// </summary>
        public bool ImpZoomMode { get; set; }

        /// <summary>
        /// Selected/All flag pairs for tAct points, zAct points and zones. Each flag is saved and
        /// loaded on its own.
        /// </summary>
        public bool ImpSelected_tActPoint { get; set; }
        public bool ImpAll_tActPoint { get; set; }

        public bool ImpSelected_zActPoint { get; set; }
        public bool ImpAll_zActPoint { get; set; }

        public bool ImpSelected_Zone { get; set; }
        public bool ImpAll_Zone { get; set; }
        public bool ImpAll_ShowZoneNumber { get; set; }
        public bool ImpRowNumber { get; set; }

        /// <summary>
        /// Interaction options. The constructor turns ImpSnapToLine and ImpOptimizeAll on by
        /// default and leaves the rest off.
        /// </summary>
        public bool ImpZoomDuringTest { get; set; }
        public bool ImpPanMode { get; set; }
        public bool ImpSnapToGrid { get; set; }
        public bool ImpSnapToLine { get; set; }
        public bool ImpOptimizeAll { get; set; }
        public bool ImpConnectSearchResult { get; set; }
        public bool ShowCurveInformation { get; set; }
        public bool ShowCursorData { get; set; }

        /// <summary>
        /// Visibility toggles for curve, result, test and grid elements. All of them default to
        /// true.
        /// </summary>
        public bool ImpShow_Curve_Tolerance { get; set; }
        public bool ImpShow_Curve_LineAngle { get; set; }
        public bool ImpShow_Result_Reaches { get; set; }
        public bool ImpShow_Result_Shots { get; set; }
        public bool ImpShow_Tests_Shots { get; set; }
        public bool ImpShow_Tests_CheckLines { get; set; }
        public bool ImpShow_Tests_SearchLines { get; set; }
        public bool ImpShow_Grid_PolarGrid { get; set; }
        public bool ImpShow_Grid_CartesianGrid { get; set; }

        /// <summary>
        /// Colours are saved as a single ARGB integer each and rebuilt from that integer by
        /// LoadXml.
        /// </summary>
        public Color ImpColor_BackGround { get; set; }
        public Color ImpColor_Grid { get; set; }
        public Color ImpColor_Tolerance { get; set; }
        public Color ImpColor_Characteristic_Tripping { get; set; }
        public Color ImpColor_Characteristic_Starting { get; set; }
        public Color ImpColor_Characteristic_Extended { get; set; }
        public Color ImpColor_Characteristic_NonTripping { get; set; }

        /// <summary>
        /// Seven show flags, each paired with a Bold flag of the same suffix. Each flag is written
        /// and read as its own XML element.
        /// </summary>
        public bool showZL1E { get; set; }
        public bool showZL2E { get; set; }
        public bool showZL3E { get; set; }
        public bool showZL1L2 { get; set; }
        public bool showZL2L3 { get; set; }
        public bool showZL3L1 { get; set; }
        public bool showL2ZL3 { get; set; }
        public bool BoldZL1E { get; set; }
        public bool BoldZL2E { get; set; }
        public bool BoldZL3E { get; set; }
        public bool BoldZL1L2 { get; set; }
        public bool BoldZL2L3 { get; set; }
        public bool BoldZL3L1 { get; set; }
        public bool BoldL2ZL3 { get; set; }
        /// <summary>
        /// Three cursor-pair flags. The defaults set only the first one, but nothing here stops
        /// several from being true at once.
        /// </summary>
        public bool BetweenCursur_BlueOrange { get; set; }
        public bool BetweenCursur_GreenBlue { get; set; }
        public bool BetweenCursur_OrangeGreen { get; set; }
        public bool AllPoints { get; set; }
        /// <summary>
        /// Saved as an integer. LoadXml also accepts a FaultTypesx name here and stores that
        /// member's integer value.
        /// </summary>
        public int FaultType { get; set; }
        public bool ShowOtherPoint { get; set; }
        public bool ShowFooter { get; set; }
        /// <summary>
        /// A plain flag. It defaults to true and is saved and loaded like the other booleans.
        /// </summary>
        public bool HorizontalAxisIsRelative { get; set; }
        /// <summary>
        /// Saved through ToString as the enum name and read back with Enum.Parse. A value that does
        /// not parse aborts the rest of LoadXml.
        /// </summary>
        public CircleReferences CircleReference { get; set; }

        /// <summary>
        /// Sets every setting to its default. When a later LoadXml call finds no element for a
        /// setting, this default is the value that remains.
        /// </summary>
        public CharacteristicViewExtraData()
        {
            // Starts with an empty list, so LoadXml can add warnings right away.
            ErrorWarnings = new List<ErrorWarning>();
            // Written to the field rather than the property, so constructing an instance never
            // raises TypeChanged.
            type = CharacteristicViewTypes.Other;
            // Default axis range. These values are what a fresh view shows until a saved range is
            // loaded or the caller sets one.
            ImpXmin = 0;
            ImpXmax = 9.0;
            ImpYmin = 0;
            ImpYmax = 2.3;
            ImpZoomMode = false;
            ImpSelected_tActPoint = false;
            ImpAll_tActPoint = false;
            ImpSelected_zActPoint = false;
            ImpAll_zActPoint = false;
            ImpSelected_Zone = false;
            ImpAll_Zone = false;
            ImpAll_ShowZoneNumber = false;
            ImpRowNumber = false;
            ImpZoomDuringTest = false;
            ImpPanMode = false;
            // Snapping defaults to lines only. The two snap flags are independent properties.
            ImpSnapToLine = true;
            ImpSnapToGrid = false;
            ImpOptimizeAll = true;
            ImpConnectSearchResult = false;
            ShowCurveInformation = false;
            ShowCursorData = false;
            ImpShow_Curve_Tolerance = true;
            ImpShow_Curve_LineAngle = true;
            ImpShow_Result_Reaches = true;
            ImpShow_Result_Shots = true;
            ImpShow_Tests_Shots = true;
            ImpShow_Tests_CheckLines = true;
            ImpShow_Tests_SearchLines = true;
            ImpShow_Grid_PolarGrid = true;
            ImpShow_Grid_CartesianGrid = true;
            // Background defaults to Color.White. The other colours come from Constants, so
            // changing Constants affects only new instances, not ones loaded from XML, which carry
            // their own saved ARGB values.
            ImpColor_BackGround = Color.White;
            ImpColor_Grid = Constants.GridColor;
            ImpColor_Tolerance = Constants.ToleranceColor;
            ImpColor_Characteristic_Tripping = Constants.TrippingColor;
            ImpColor_Characteristic_Starting = Constants.StartingColor;
            ImpColor_Characteristic_Extended = Constants.ExtendedColor;
            ImpColor_Characteristic_NonTripping = Constants.NonTrippingColor;
            // All show flags start on and all Bold flags start off.
            showZL1E = true;
            showZL2E = true;
            showZL3E = true;
            showZL1L2 = true;
            showZL2L3 = true;
            showZL3L1 = true;
            showL2ZL3 = true;
            BoldZL1E = false;
            BoldZL2E = false;
            BoldZL3E = false;
            BoldZL1L2 = false;
            BoldZL2L3 = false;
            BoldZL3L1 = false;
            BoldL2ZL3 = false;
            // Only the blue/orange cursor pair starts selected.
            BetweenCursur_BlueOrange = true;
            BetweenCursur_GreenBlue = false;
            BetweenCursur_OrangeGreen = false;
            AllPoints = false;
            // Zero is only a default integer here. GetXml writes whatever integer is stored.
            FaultType = 0;
            ShowOtherPoint = false;
            ShowFooter = false;
            // Defaults for the remaining options. The circle reference starts at
            // CircleReferences.Orange.
            HorizontalAxisIsRelative = true;
            CircleReference = CircleReferences.Orange;
        }

        /// <summary>
        /// Copies every setting from other. The warning list goes through Utilities.Clone, and
        /// TypeChanged subscribers are not copied. A null other throws at the first member access.
        /// </summary>
        public CharacteristicViewExtraData(CharacteristicViewExtraData other)
        {
            // The list is passed to Utilities.Clone rather than assigned, so this instance gets a
            // list object of its own from the helper instead of sharing other's reference.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // The field is copied directly, so the copy gets other's type without raising any
            // event.
            type = other.type;
            ImpXmin = other.ImpXmin;
            ImpXmax = other.ImpXmax;
            ImpYmin = other.ImpYmin;
            ImpYmax = other.ImpYmax;
            ImpZoomMode = other.ImpZoomMode;
            ImpSelected_tActPoint = other.ImpSelected_tActPoint;
            ImpAll_tActPoint = other.ImpAll_tActPoint;
            ImpSelected_zActPoint = other.ImpSelected_zActPoint;
            ImpAll_zActPoint = other.ImpAll_zActPoint;
            ImpSelected_Zone = other.ImpSelected_Zone;
            ImpAll_Zone = other.ImpAll_Zone;
            ImpAll_ShowZoneNumber = other.ImpAll_ShowZoneNumber;
            ImpRowNumber = other.ImpRowNumber;
            ImpZoomDuringTest = other.ImpZoomDuringTest;
            ImpPanMode = other.ImpPanMode;
            ImpSnapToLine = other.ImpSnapToLine;
            ImpSnapToGrid = other.ImpSnapToGrid;
            // The assignment order differs from the declaration order. Every property is still
            // copied once; keep the list complete when adding a setting.
            ShowCurveInformation = other.ShowCurveInformation;
            ShowCursorData = other.ShowCursorData;
            ImpOptimizeAll = other.ImpOptimizeAll;
            ImpConnectSearchResult = other.ImpConnectSearchResult;
            ImpShow_Curve_Tolerance = other.ImpShow_Curve_Tolerance;
            ImpShow_Curve_LineAngle = other.ImpShow_Curve_LineAngle;
            ImpShow_Result_Reaches = other.ImpShow_Result_Reaches;
            ImpShow_Result_Shots = other.ImpShow_Result_Shots;
            ImpShow_Tests_Shots = other.ImpShow_Tests_Shots;
            ImpShow_Tests_CheckLines = other.ImpShow_Tests_CheckLines;
            ImpShow_Tests_SearchLines = other.ImpShow_Tests_SearchLines;
            ImpShow_Grid_PolarGrid = other.ImpShow_Grid_PolarGrid;
            ImpShow_Grid_CartesianGrid = other.ImpShow_Grid_CartesianGrid;
            // Color is a struct, so each assignment copies the value, including any name the
            // colour carries.
            ImpColor_BackGround = other.ImpColor_BackGround;
            ImpColor_Grid = other.ImpColor_Grid;
            ImpColor_Tolerance = other.ImpColor_Tolerance;
            ImpColor_Characteristic_Tripping = other.ImpColor_Characteristic_Tripping;
            ImpColor_Characteristic_Starting = other.ImpColor_Characteristic_Starting;
            ImpColor_Characteristic_Extended = other.ImpColor_Characteristic_Extended;
            ImpColor_Characteristic_NonTripping = other.ImpColor_Characteristic_NonTripping;
            showZL1E = other.showZL1E;
            showZL2E = other.showZL2E;
            showZL3E = other.showZL3E;
            showZL1L2 = other.showZL1L2;
            showZL2L3 = other.showZL2L3;
            showZL3L1 = other.showZL3L1;
            showL2ZL3 = other.showL2ZL3;
            BoldZL1E = other.BoldZL1E;
            BoldZL2E = other.BoldZL2E;
            BoldZL3E = other.BoldZL3E;
            BoldZL1L2 = other.BoldZL1L2;
            BoldZL2L3 = other.BoldZL2L3;
            BoldZL3L1 = other.BoldZL3L1;
            BoldL2ZL3 = other.BoldL2ZL3;
            BetweenCursur_BlueOrange = other.BetweenCursur_BlueOrange;
            BetweenCursur_GreenBlue = other.BetweenCursur_GreenBlue;
            BetweenCursur_OrangeGreen = other.BetweenCursur_OrangeGreen;
            AllPoints = other.AllPoints;
            FaultType = other.FaultType;
            ShowOtherPoint = other.ShowOtherPoint;
            ShowFooter = other.ShowFooter;
            HorizontalAxisIsRelative = other.HorizontalAxisIsRelative;
            CircleReference = other.CircleReference;
        }

        ~CharacteristicViewExtraData()
        {
        }

        /// <summary>
        /// Returns a new instance built by the copy constructor, with the same behaviour: settings
        /// copied, warning list passed through Utilities.Clone, no TypeChanged subscribers.
        /// </summary>
        public CharacteristicViewExtraData Clone()
        {
            // Any setting added to the class must also be added to the copy constructor, or clones
            // will fall back to its default value.
            return new CharacteristicViewExtraData(this);
        }

        /// <summary>
        /// Builds a new element that holds one child per setting. LoadXml matches children by name,
        /// not position, so the order of the Add calls can change freely but the element names
        /// cannot.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            // This root name must stay equal to the dataType string in LoadXml, otherwise LoadXml
            // rejects the element with an "Invalid element" warning.
            XElement top = new XElement(XName.Get("ImpedanceSaveLoadDataClass"));
            // The enum is written as its member name. Enum.Parse in LoadXml accepts that name and
            // also a plain number.
            top.Add(new XElement(XName.Get("Type"), type.ToString()));
            // Non-string content such as doubles and bools is turned into text by LINQ to XML
            // using XmlConvert, so numbers are culture-invariant and bools appear as "true" or
            // "false".
            top.Add(new XElement(XName.Get("ImpXmin"), ImpXmin));
            top.Add(new XElement(XName.Get("ImpXmax"), ImpXmax));
            top.Add(new XElement(XName.Get("ImpYmin"), ImpYmin));
            top.Add(new XElement(XName.Get("ImpYmax"), ImpYmax));
            top.Add(new XElement(XName.Get("ImpZoomMode"), ImpZoomMode));

            top.Add(new XElement(XName.Get("ImpAll_ShowZoneNumber"), ImpAll_ShowZoneNumber));

            top.Add(new XElement(XName.Get("ImpSelected_tActPoint"), ImpSelected_tActPoint));
            top.Add(new XElement(XName.Get("ImpAll_tActPoint"), ImpAll_tActPoint));

            top.Add(new XElement(XName.Get("ImpSelected_zActPoint"), ImpSelected_zActPoint));
            top.Add(new XElement(XName.Get("ImpAll_zActPoint"), ImpAll_zActPoint));

            top.Add(new XElement(XName.Get("ImpSelected_Zone"), ImpSelected_Zone));
            top.Add(new XElement(XName.Get("ImpAll_Zone"), ImpAll_Zone));

            top.Add(new XElement(XName.Get("ImpRowNumber"), ImpRowNumber));

            top.Add(new XElement(XName.Get("ImpZoomDuringTest"), ImpZoomDuringTest));
            top.Add(new XElement(XName.Get("ImpPanMode"), ImpPanMode));
            top.Add(new XElement(XName.Get("ShowCurveInformation"), ShowCurveInformation));
            top.Add(new XElement(XName.Get("ShowCursorData"), ShowCursorData));
            top.Add(new XElement(XName.Get("ImpSnapToLine"), ImpSnapToLine));
            top.Add(new XElement(XName.Get("ImpSnapToGrid"), ImpSnapToGrid));
            top.Add(new XElement(XName.Get("ImpOptimizeAll"), ImpOptimizeAll));
            top.Add(new XElement(XName.Get("ImpConnectSearchResult"), ImpConnectSearchResult));

            top.Add(new XElement(XName.Get("ImpShow_Curve_Tolerance"), ImpShow_Curve_Tolerance));
            top.Add(new XElement(XName.Get("ImpShow_Curve_LineAngle"), ImpShow_Curve_LineAngle));

            top.Add(new XElement(XName.Get("ImpShow_Result_Reaches"), ImpShow_Result_Reaches));
            top.Add(new XElement(XName.Get("ImpShow_Result_Shots"), ImpShow_Result_Shots));

            top.Add(new XElement(XName.Get("ImpShow_Tests_Shots"), ImpShow_Tests_Shots));
            top.Add(new XElement(XName.Get("ImpShow_Tests_CheckLines"), ImpShow_Tests_CheckLines));
            top.Add(new XElement(XName.Get("ImpShow_Tests_SearchLines"), ImpShow_Tests_SearchLines));

            top.Add(new XElement(XName.Get("ImpShow_Grid_PolarGrid"), ImpShow_Grid_PolarGrid));
            top.Add(new XElement(XName.Get("ImpShow_Grid_CartesianGrid"), ImpShow_Grid_CartesianGrid));

            // ToArgb packs alpha, red, green and blue into one signed int. For example, opaque
            // white 0xFFFFFFFF is written as -1, and LoadXml turns -1 back into the same ARGB. The
            // result is a plain ARGB colour, not the named Color.White, and Color equality tells
            // those two apart.
            top.Add(new XElement(XName.Get("ImpColor_BackGround"), ImpColor_BackGround.ToArgb()));
            top.Add(new XElement(XName.Get("ImpColor_Grid"), ImpColor_Grid.ToArgb()));
            top.Add(new XElement(XName.Get("ImpColor_Tolerance"), ImpColor_Tolerance.ToArgb()));
            top.Add(new XElement(XName.Get("ImpColor_Characteristic_Tripping"), ImpColor_Characteristic_Tripping.ToArgb()));
            top.Add(new XElement(XName.Get("ImpColor_Characteristic_Starting"), ImpColor_Characteristic_Starting.ToArgb()));
            top.Add(new XElement(XName.Get("ImpColor_Characteristic_Extended"), ImpColor_Characteristic_Extended.ToArgb()));
            top.Add(new XElement(XName.Get("ImpColor_Characteristic_NonTripping"), ImpColor_Characteristic_NonTripping.ToArgb()));

            // Show flags first, then the Bold flags, each under its property's exact name, because
            // LoadXml looks up these same names.
            top.Add(new XElement(XName.Get("showZL1E"), showZL1E));
            top.Add(new XElement(XName.Get("showZL2E"), showZL2E));
            top.Add(new XElement(XName.Get("showZL3E"), showZL3E));
            top.Add(new XElement(XName.Get("showZL1L2"), showZL1L2));
            top.Add(new XElement(XName.Get("showZL2L3"), showZL2L3));
            top.Add(new XElement(XName.Get("showZL3L1"), showZL3L1));
            top.Add(new XElement(XName.Get("showL2ZL3"), showL2ZL3));

            top.Add(new XElement(XName.Get("BoldZL1E"), BoldZL1E));
            top.Add(new XElement(XName.Get("BoldZL2E"), BoldZL2E));
            top.Add(new XElement(XName.Get("BoldZL3E"), BoldZL3E));
            top.Add(new XElement(XName.Get("BoldZL1L2"), BoldZL1L2));
            top.Add(new XElement(XName.Get("BoldZL2L3"), BoldZL2L3));
            top.Add(new XElement(XName.Get("BoldZL3L1"), BoldZL3L1));
            top.Add(new XElement(XName.Get("BoldL2ZL3"), BoldL2ZL3));

            top.Add(new XElement(XName.Get("BetweenCursur_BlueOrange"), BetweenCursur_BlueOrange));
            top.Add(new XElement(XName.Get("BetweenCursur_GreenBlue"), BetweenCursur_GreenBlue));
            top.Add(new XElement(XName.Get("BetweenCursur_OrangeGreen"), BetweenCursur_OrangeGreen));
            top.Add(new XElement(XName.Get("AllPoints"), AllPoints));
            // Written as the stored integer. LoadXml tries an integer first, so this value
            // round-trips without going through FaultTypesx.
            top.Add(new XElement(XName.Get("FaultType"), FaultType));
            top.Add(new XElement(XName.Get("ShowOtherPoint"), ShowOtherPoint));
            top.Add(new XElement(XName.Get("ShowFooter"), ShowFooter));
            top.Add(new XElement(XName.Get("HorizontalAxisIsRelative"), HorizontalAxisIsRelative));
            // Stored as the enum name, so renaming a CircleReferences member would make previously
            // saved elements fail Enum.Parse.
            top.Add(new XElement(XName.Get("CircleReference"), CircleReference.ToString()));
            // The caller owns the returned element and attaches it wherever it is saved.
            return top;
        }

        /// <summary>
        /// Fills this instance from an element produced by GetXml. Settings with no matching child
        /// keep their current values, and a repeated child overwrites the earlier one. Problems are
        /// added to ErrorWarnings instead of being thrown, and settings read before a failure keep
        /// their new values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // Expected root name, also passed as the context for every warning recorded here.
            string dataType = @"ImpedanceSaveLoadDataClass";
            try
            {
                // The string converts implicitly to an XName with no namespace. A null xElement
                // throws here, and the catch below records that with empty name and path.
                if (xElement.Name == dataType)
                {
                    // Each child is cast to XElement. A comment or text node among the children
                    // makes the cast throw, which ends the loop through the catch, leaving the
                    // remaining children unread.
                    for (XElement xNode = (XElement)xElement.FirstNode; xNode != null; xNode = (XElement)xNode.NextNode)
                    {
                        // Only the local name is matched, so a child's namespace does not affect
                        // which setting it fills.
                        switch (xNode.Name.LocalName)
                        {
                            // These names are recognised and skipped, so they neither change any
                            // setting nor produce an "Unknown element" warning.
                            case "HarmonicXmin":
                            case "HarmonicXmax":
                            case "HarmonicYmin":
                            case "HarmonicYmax":
                            case "HarmonicZoomMode":
                            case "HarmonicPanMode":
                            case "HarmonicShow_Result_Reaches":
                            case "HarmonicShow_Result_Shots":
                            case "HarmonicShow_Tests_Shots":
                            case "HarmonicShow_Tests_CheckLines":
                            case "HarmonicShow_Tests_SearchLines":
                            case "ImpHarmonicCharacteristic":
                                break;
                            // Two element names feed the same field. GetXml only writes "Type".
                            case "Type":
                            case "CharacteristicViewType":
                                // Sets the field directly, so loading does not raise TypeChanged.
                                // An unparseable name throws and aborts the rest of the load.
                                type = (CharacteristicViewTypes)Enum.Parse(typeof(CharacteristicViewTypes), xNode.Value);
                                break;
                            case "ImpXmin":
                                // How bad text is reported through ErrorWarnings, and what value
                                // it yields, is decided by the Utilities helpers.
                                ImpXmin = Utilities.ParseDouble(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpXmax":
                                ImpXmax = Utilities.ParseDouble(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpYmin":
                                ImpYmin = Utilities.ParseDouble(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpYmax":
                                ImpYmax = Utilities.ParseDouble(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpZoomMode":
                                // Every boolean case follows this same pattern: helper parse,
                                // dataType as context, warnings collected into the shared list.
                                ImpZoomMode = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpSelected_tActPoint":
                                ImpSelected_tActPoint = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpAll_tActPoint":
                                ImpAll_tActPoint = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpSelected_zActPoint":
                                ImpSelected_zActPoint = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpAll_zActPoint":
                                ImpAll_zActPoint = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpSelected_Zone":
                                ImpSelected_Zone = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpAll_Zone":
                                ImpAll_Zone = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpAll_ShowZoneNumber":
                                ImpAll_ShowZoneNumber = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            // Both names set ImpRowNumber. GetXml only writes "ImpRowNumber".
                            case "ImpNumber_tActPoint":
                            case "ImpRowNumber":
                                ImpRowNumber = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ShowCurveInformation":
                                ShowCurveInformation = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ShowCursorData":
                                ShowCursorData = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpZoomDuringTest":
                                ImpZoomDuringTest = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpPanMode":
                                ImpPanMode = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpSnapToLine":
                                ImpSnapToLine = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpSnapToGrid":
                                ImpSnapToGrid = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpOptimizeAll":
                                ImpOptimizeAll = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpConnectSearchResult":
                                ImpConnectSearchResult = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpShow_Curve_Tolerance":
                                ImpShow_Curve_Tolerance = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpShow_Curve_LineAngle":
                                ImpShow_Curve_LineAngle = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpShow_Result_Reaches":
                                ImpShow_Result_Reaches = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpShow_Result_Shots":
                                ImpShow_Result_Shots = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpShow_Tests_Shots":
                                ImpShow_Tests_Shots = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpShow_Tests_CheckLines":
                                ImpShow_Tests_CheckLines = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpShow_Tests_SearchLines":
                                ImpShow_Tests_SearchLines = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpShow_Grid_PolarGrid":
                                ImpShow_Grid_PolarGrid = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ImpShow_Grid_CartesianGrid":
                                ImpShow_Grid_CartesianGrid = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            // Parsed with int.Parse, with no helper, so non-numeric text throws
                            // and stops the load through the catch instead of adding a per-field
                            // warning.
                            case "ImpColor_BackGround":
                                ImpColor_BackGround = Color.FromArgb(int.Parse(xNode.Value));
                                break;
                            case "ImpColor_Grid":
                                ImpColor_Grid = Color.FromArgb(int.Parse(xNode.Value));
                                break;
                            case "ImpColor_Tolerance":
                                ImpColor_Tolerance = Color.FromArgb(int.Parse(xNode.Value));
                                break;
                            case "ImpColor_Characteristic_Tripping":
                                ImpColor_Characteristic_Tripping = Color.FromArgb(int.Parse(xNode.Value));
                                break;
                            case "ImpColor_Characteristic_Starting":
                                ImpColor_Characteristic_Starting = Color.FromArgb(int.Parse(xNode.Value));
                                break;
                            case "ImpColor_Characteristic_Extended":
                                ImpColor_Characteristic_Extended = Color.FromArgb(int.Parse(xNode.Value));
                                break;
                            case "ImpColor_Characteristic_NonTripping":
                                ImpColor_Characteristic_NonTripping = Color.FromArgb(int.Parse(xNode.Value));
                                break;
                            case "showZL1E":
                                showZL1E = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "showZL2E":
                                showZL2E = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "showZL3E":
                                showZL3E = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "showZL1L2":
                                showZL1L2 = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "showZL2L3":
                                showZL2L3 = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "showZL3L1":
                                showZL3L1 = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "showL2ZL3":
                                showL2ZL3 = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "BoldZL1E":
                                BoldZL1E = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "BoldZL2E":
                                BoldZL2E = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "BoldZL3E":
                                BoldZL3E = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "BoldZL1L2":
                                BoldZL1L2 = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "BoldZL2L3":
                                BoldZL2L3 = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "BoldZL3L1":
                                BoldZL3L1 = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "BoldL2ZL3":
                                BoldL2ZL3 = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            // "BetweenCursur" and "BetweenCursur_BlueOrange" both set the
                            // blue/orange flag. GetXml only writes the longer name.
                            case "BetweenCursur":
                            case "BetweenCursur_BlueOrange":
                                BetweenCursur_BlueOrange = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "BetweenCursur_GreenBlue":
                                BetweenCursur_GreenBlue = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "BetweenCursur_OrangeGreen":
                                BetweenCursur_OrangeGreen = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "AllPoints":
                                AllPoints = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ShowOtherPoint":
                                ShowOtherPoint = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "ShowFooter":
                                ShowFooter = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            case "HorizontalAxisIsRelative":
                                HorizontalAxisIsRelative = Utilities.ParseBool(xNode, dataType, ErrorWarnings);
                                break;
                            // A bad enum name here throws, like Type does, and the elements after
                            // it are not read.
                            case "CircleReference":
                                CircleReference = (CircleReferences)Enum.Parse(typeof(CircleReferences), xNode.Value);
                                break;
                            // Accepts either form. For example, "2" is stored as 2 directly, while
                            // a member name of FaultTypesx is parsed and cast to its integer
                            // value. Text that is neither throws from Enum.Parse.
                            case "FaultType":
                                int ft = -1;
                                // The initial value is -1, but TryParse always assigns ft, so -1
                                // is never the value that gets used.
                                if (int.TryParse(xNode.Value, out ft))
                                    FaultType = ft;
                                else
                                    FaultType = (int)(FaultTypesx)Enum.Parse(typeof(FaultTypesx), xNode.Value);
                                break;
                            default:
                                // Unrecognised children are recorded as Warning entries with their
                                // name and slash-separated path, and the loop moves on to the next
                                // sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", dataType, xNode.Name.LocalName, Utilities.GetPath(xNode, "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // A root with a different name is recorded once, and no settings are read from
                    // it.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", dataType, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception in the block lands here and adds one generic "Invalid element"
                // warning for the root. The failing child's name and the exception itself are not
                // recorded.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", dataType, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears and drops the warning list. TypeChanged subscribers and all other settings stay
        /// as they are.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The null-conditional call lets a second Dispose run without throwing, because
                // the list is already null by then.
                ErrorWarnings?.Clear();
                // After this, ErrorWarnings is null until a caller assigns a new list.
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
