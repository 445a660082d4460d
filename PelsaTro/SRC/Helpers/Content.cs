/*
 * Holds one editable cell value that is either free text or a number with unit, range and display
 * settings, and turns it to and from display strings. A number's unit, engineering factor and
 * accuracy come either from a GlobalSetting table row picked by FormatType (the Det_Rio kind) or
 * from custom values stored on the instance. The Value, SText and TypeOfTextNumber setters go
 * through SetValue, SetSText or SetTypeOfTextNumber and raise ValueChanged only when those report
 * a change. Numeric writes end in CheckRange, which sets HaveError and ErrorMessage. TryParse
 * turns user input into a value, and UpdateValueByLink can feed the number from a linked XRio
 * parameter block.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System.Reflection;
using System.Drawing;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.CodeDom.Compiler;
using Microsoft.VisualBasic;

namespace PelsaTro.SRC.Helpers
{
    /// <summary>
    /// TypeOfTextNumber decides which state is live: stext for Text, and _Value with the min and
    /// max fields for the numeric kinds. Number_WithEmpty and Number_WithEmpty_And_NowIsText are
    /// the empty forms of Number and Number_WithoutEmpty_And_NowIsText.
    /// </summary>
    [Serializable]
    public class Content : ISerializable, IDisposable, IComparable
    {
        /// <summary>
        /// Set to true at the start of Dispose and never reset.
        /// </summary>
        public bool MyIsDisposing = false;
        /// <summary>
        /// This is a counter rather than a flag. Each IsBindedToTextBox = true adds one and each
        /// false removes one, so the content counts as bound while any binder remains.
        /// </summary>
        private int isBindedToTextBox;
        private string stext;
        private double _Value;
        private bool readOnly;
        private double minimum;
        private double maximum;
        private double minimum1;
        private double maximum1;
        private double minimum2;
        private double maximum2;
        private TypeOfTextNumbers typeOfTextNumber;
        private FormatTypes formatType;
        private int _customrio_EngineeringFactor;
        private int _customrio_Accuracy;
        private string _customrio_Unit;
        /// <summary>
        /// Extra read-only state that SetTypeOfTextNumber sets only when the new kind is
        /// Number_WithEmpty. ReadOnly ORs it with readOnly, and SetValue and CopyNumeric clear it
        /// again.
        /// </summary>
        private bool isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly;
        /// <summary>
        /// Chooses where unit, engineering factor and accuracy come from. Det_Rio reads the
        /// GlobalSetting row for FormatType, and Custom uses the _customrio_* fields. The
        /// constructors fix it, and Copy may overwrite it.
        /// </summary>
        private Type_Det_Rio_Custom_s Type_Det_Rio_Custom;
        /// <summary>
        /// TryParse sets this so that the next ValueChanged reports ChangedByUi. OnValueChanged
        /// clears it after raising the event.
        /// </summary>
        private bool changedByUi;

        public event EventHandler<ContentChangedEventArgs> ValueChanged;
        public event EventHandler ReadOnlyChanged;

        /// <summary>
        /// oldValue is the previous double for a Value change, the previous string for an SText
        /// change, and null for kind or format changes. ChangedByUi is cleared after every call,
        /// whether or not anyone is subscribed.
        /// </summary>
        public void OnValueChanged(object oldValue = null)
        {
            if (ValueChanged != null)
                ValueChanged.Invoke(this, new ContentChangedEventArgs() { OldValue = oldValue, ChangedByUi = changedByUi });
            changedByUi = false;
        }

        public void OnReadOnlyChanged()
        {
            if (ReadOnlyChanged != null)
                ReadOnlyChanged.Invoke(this, new EventArgs());
        }

        public int Special { get; set; }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        private GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// The row index is FormatType cast to int, so the order of FormatTypes must match the rows
        /// of DtblNumberOfDecimalPlacesData. The cell under the OriginalUnit column holds the
        /// settings object. GlobalSetting and its table must be set before this is read.
        /// </summary>
        private NumberOfDecimalPlacesData NOD
        {
            get
            {
                return GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.OriginalUnit.ToString()] as NumberOfDecimalPlacesData;
            }
        }

        public Multipliers ManualMultiplier { get; set; }

        /// <summary>
        /// Setting goes through SetTypeOfTextNumber, which returns true for any kind that differs.
        /// Every real change therefore raises ValueChanged with no old value.
        /// </summary>
        public TypeOfTextNumbers TypeOfTextNumber
        {
            get { return typeOfTextNumber; }
            set
            {
                if (SetTypeOfTextNumber(value))
                    OnValueChanged();
            }
        }

        /// <summary>
        /// FormatType applies only to numbers, so both accessors check for Text first.
        /// </summary>
        public FormatTypes FormatType
        {
            get
            {
                if (CheckIsText())
                    ThrowError();
                return formatType;
            }
            set
            {
                if (CheckIsText())
                    ThrowError();
                formatType = value;
            }
        }

        /// <summary>
        /// Prefix that the formatter puts before the number when TextValueRelation is LinkToNext
        /// and this text is not empty.
        /// </summary>
        public string CustomText { get; set; }

        public TextValueRelations TextValueRelation { get; set; }

        public XRioDataContainer XRioData { get; set; }

        public LinkToXRioData LinkToXrioData { get; set; }

        public bool CanLinkToXRIO { get; set; }

        public bool ReadAndWriteWhenLink { get; set; }

        /// <summary>
        /// IsLinkedToXRIO, IsLinkBroken, Path, Factor and Offset all forward to LinkToXrioData,
        /// which the private constructor creates. They share one link state, which Clone copies and
        /// Copy overwrites.
        /// </summary>
        public bool IsLinkedToXRIO
        {
            get { return LinkToXrioData.IsLinked; }
            set { LinkToXrioData.IsLinked = value; }
        }

        public bool IsLinkBroken
        {
            get { return LinkToXrioData.IsLinkBroken; }
            set { LinkToXrioData.IsLinkBroken = value; }
        }

        private string Path
        {
            get { return LinkToXrioData.Path; }
            set { LinkToXrioData.Path = value; }
        }

        private double Factor
        {
            get { return LinkToXrioData.Factor; }
            set { LinkToXrioData.Factor = value; }
        }

        private double Offset
        {
            get { return LinkToXrioData.Offset; }
            set { LinkToXrioData.Offset = value; }
        }

        public string ToolTipText { get; set; }

        public DataGridViewContentAlignment TextAlignment { get; set; }

        public string Filter { get; set; }

        public bool ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail { get; set; }

        /// <summary>
        /// Example: two binders set true (count 2) and one sets false (count 1), so the content
        /// still reports bound. With AutoChange on, the first binding swaps a Silver selection
        /// colour to White, and the last unbinding swaps White back to Silver. Any other colour is
        /// left alone.
        /// </summary>
        public bool IsBindedToTextBox
        {
            get { return isBindedToTextBox > 0; }
            set
            {
                if (value)
                    isBindedToTextBox++;
                else if (isBindedToTextBox > 0)
                    isBindedToTextBox--;
                if (AutoChangeDefaultSelectionBackColorIfBindedToTextbox && IsBindedToTextBox && DefaultSelectionBackColor == Color.Silver)
                {
                    DefaultSelectionBackColor = Color.White;
                    return;
                }
                if (AutoChangeDefaultSelectionBackColorIfBindedToTextbox && !IsBindedToTextBox && DefaultSelectionBackColor == Color.White)
                    DefaultSelectionBackColor = Color.Silver;
            }
        }

        public List<string> MenuItemNames { get; set; }

        public bool ShowError { get; set; }

        public Color LinkColor { get; set; }

        public Color ReadOnlyColor { get; set; }

        public Color ErrorColor { get; set; }

        public Color BrokenColor { get; set; }

        public Color DefaultBackColor { get; set; }

        public Color DefaultSelectionBackColor { get; set; }

        public Color DefaultForeColor { get; set; }

        public Color DefaultSelectionForeColor { get; set; }

        /// <summary>
        /// Text is the formatted display string from ToString(), not the raw SText.
        /// </summary>
        public string Text
        {
            get { return ToString(); }
        }

        public int UnitLength
        {
            get
            {
                int length = 0;
                if (Unit != null && Unit != "")
                    length = Unit.Length;
                return length;
            }
        }

        /// <summary>
        /// The setter raises ReadOnlyChanged on every assignment, even when the value is the same.
        /// The getter also reports read-only while the Number_WithEmpty flag is set, whatever
        /// readOnly holds.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly || isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly; }
            set
            {
                readOnly = value;
                OnReadOnlyChanged();
            }
        }

        public string ErrorMessage { get; set; }

        public bool HaveError { get; set; }

        public string PositiveInfinityValue { get; set; }

        public string NegativeInfinityValue { get; set; }

        /// <summary>
        /// An error wins unless the content is Text. Otherwise a link gives LinkColor or
        /// BrokenColor, read-only gives ReadOnlyColor, and anything else gives DefaultBackColor.
        /// Example: a linked, read-only number without error shows LinkColor, because the link
        /// check comes before the read-only check.
        /// </summary>
        public Color BackColor
        {
            get
            {
                if (!HaveError || TypeOfTextNumber == TypeOfTextNumbers.Text)
                {
                    if (!IsLinkedToXRIO)
                    {
                        if (!ReadOnly)
                            return DefaultBackColor;
                        return ReadOnlyColor;
                    }
                    if (!IsLinkBroken)
                        return LinkColor;
                    return BrokenColor;
                }
                return ErrorColor;
            }
        }

        public Color ForeColor
        {
            get { return DefaultForeColor; }
        }

        /// <summary>
        /// Same priority as BackColor. Only the plain editable case differs, using
        /// DefaultSelectionBackColor.
        /// </summary>
        public Color SelectionBackColor
        {
            get
            {
                if (!HaveError || TypeOfTextNumber == TypeOfTextNumbers.Text)
                {
                    if (!IsLinkedToXRIO)
                    {
                        if (!ReadOnly)
                            return DefaultSelectionBackColor;
                        return ReadOnlyColor;
                    }
                    if (!IsLinkBroken)
                        return LinkColor;
                    return BrokenColor;
                }
                return ErrorColor;
            }
        }

        public Color SelectionForeColor
        {
            get { return DefaultSelectionForeColor; }
        }

        public object Tag { get; set; }

        public string Lable { get; set; }

        public bool UseManualMultiplier { get; set; }

        /// <summary>
        /// When the content is empty, SetValue first moves it to its non-empty kind through the
        /// TypeOfTextNumber property, which raises its own ValueChanged. A second event carrying
        /// the old double follows only when the number itself differs.
        /// </summary>
        public double Value
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return _Value;
            }
            set
            {
                double oldValue = _Value;
                if (SetValue(value))
                    OnValueChanged(oldValue);
            }
        }

        /// <summary>
        /// SText belongs to Text contents. The setter passes the old string to ValueChanged only
        /// when the text changes.
        /// </summary>
        public string SText
        {
            get
            {
                if (TypeOfTextNumber != TypeOfTextNumbers.Text)
                    ThrowError();
                return stext;
            }
            set
            {
                string oldText = stext;
                if (SetSText(value))
                    OnValueChanged(oldText);
            }
        }

        /// <summary>
        /// Each bound setter reruns CheckRange at once, so HaveError reflects the new bound without
        /// a new value being written.
        /// </summary>
        public double Max
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return maximum;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                maximum = value;
                CheckRange();
            }
        }

        public double Min
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return minimum;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                minimum = value;
                CheckRange();
            }
        }

        /// <summary>
        /// Det_Rio takes the absolute or relative unit from the settings row according to
        /// IsRelative, and Custom takes CustomRIO_Unit. A rate appends "/s", so V becomes V/s. When
        /// GlobalSetting is present but has no NumberOfDecimalPlaces, a Det_Rio unit reads "???".
        /// </summary>
        public string Unit
        {
            get
            {
                if (!IsReadyToRead())
                    ThrowError();
                else
                {
                    switch (Type_Det_Rio_Custom)
                    {
                        case Type_Det_Rio_Custom_s.Det_Rio:
                            if (GlobalSetting != null && GlobalSetting.NumberOfDecimalPlaces != null)
                            {
                                if (NOD?.IsRelative == false)
                                    return NOD.AbsoluteUnit + (IsRate ? "/s" : "");
                                return NOD.RelativeUnit + (IsRate ? "/s" : "");
                            }
                            return "???";
                        case Type_Det_Rio_Custom_s.Custom:
                            if (GlobalSetting != null)
                                ThrowError();
                            return CustomRIO_Unit + (IsRate ? "/s" : "");
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Uses the same source choice as Unit. The engineering factor is the number of significant
        /// digits ToString aims for with SI prefixes, and 0 turns prefix notation off.
        /// </summary>
        public int EngineeringFactor
        {
            get
            {
                if (!IsReadyToRead())
                    ThrowError();
                else
                {
                    switch (Type_Det_Rio_Custom)
                    {
                        case Type_Det_Rio_Custom_s.Det_Rio:
                            if (!NOD.IsRelative)
                                return NOD.AbsoluteEngineeringFactor;
                            return NOD.RelativeEngineeringFactor;
                        case Type_Det_Rio_Custom_s.Custom:
                            if (GlobalSetting != null)
                                ThrowError();
                            return CustomRIO_EngineeringFactor;
                    }
                }
                return 1;
            }
        }

        /// <summary>
        /// Accuracy is the number of decimal places the value is rounded to before any engineering
        /// scaling. A negative accuracy rounds to tens, hundreds and so on through RoundNew.
        /// </summary>
        public int Accuracy
        {
            get
            {
                if (!IsReadyToRead())
                    ThrowError();
                else
                {
                    switch (Type_Det_Rio_Custom)
                    {
                        case Type_Det_Rio_Custom_s.Det_Rio:
                            if (!NOD.IsRelative)
                                return NOD.AbsoluteAccuracy;
                            return NOD.RelativeAccuracy;
                        case Type_Det_Rio_Custom_s.Custom:
                            if (GlobalSetting != null)
                                ThrowError();
                            return CustomRIO_Accuracy;
                    }
                }
                return 1;
            }
        }

        /// <summary>
        /// The Relative* and base-value getters below serve only Det_Rio contents whose settings
        /// are available. Otherwise most of them call ThrowError and return a neutral 1, false or
        /// empty string. RelativeAccuracy just returns 1.
        /// </summary>
        public string RelativeUnit
        {
            get
            {
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                    return NOD.RelativeUnit;
                ThrowError();
                return "";
            }
        }

        public int RelativeEngineeringFactor
        {
            get
            {
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                    return NOD.RelativeEngineeringFactor;
                ThrowError();
                return 1;
            }
        }

        public int RelativeAccuracy
        {
            get
            {
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                    return NOD.RelativeAccuracy;
                return 1;
            }
        }

        public bool IsPrimary
        {
            get
            {
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                    return NOD.IsPrimary;
                ThrowError();
                return false;
            }
        }

        public bool IsRelative
        {
            get
            {
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                    return NOD.IsRelative;
                ThrowError();
                return false;
            }
        }

        /// <summary>
        /// ToString multiplies the stored number by this before rounding, for Det_Rio contents
        /// only.
        /// </summary>
        public double Multiplier
        {
            get
            {
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                    return NOD.Multiplier;
                ThrowError();
                return 1;
            }
        }

        /// <summary>
        /// TryParse converts typed numbers with the two base values. Relative input is multiplied
        /// by RelativeBaseValue, and primary input is divided by PrimaryBaseValue.
        /// </summary>
        public double PrimaryBaseValue
        {
            get
            {
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                    return NOD.PrimaryBaseValue;
                ThrowError();
                return 1;
            }
        }

        public double RelativeBaseValue
        {
            get
            {
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                    return NOD.RelativeBaseValue;
                ThrowError();
                return 1;
            }
        }

        /// <summary>
        /// The custom constructor's default unit string means "use the default". The getter then
        /// reads the AbsoluteUnit column of Constants.Unit_Accuracy_Engeneering_Default at the
        /// FormatType row. The private setter writes only when the value differs and only on Custom
        /// contents, so Type_Det_Rio_Custom must be set first.
        /// </summary>
        public string CustomRIO_Unit
        {
            get
            {
                if (_customrio_Unit == "XXXXXXXXXX")
                    return Constants.Unit_Accuracy_Engeneering_Default.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.AbsoluteUnit.ToString()].ToString();
                return _customrio_Unit;
            }
            private set
            {
                if (_customrio_Unit != value)
                {
                    if (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Custom)
                    {
                        ThrowError();
                        return;
                    }
                    _customrio_Unit = value;
                }
            }
        }

        /// <summary>
        /// -1 means the default AbsoluteAccuracy from the Constants table row for FormatType. Any
        /// other number is returned as stored.
        /// </summary>
        public int CustomRIO_Accuracy
        {
            get
            {
                if (_customrio_Accuracy == -1)
                    return (int)Constants.Unit_Accuracy_Engeneering_Default.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.AbsoluteAccuracy.ToString()];
                return _customrio_Accuracy;
            }
            private set
            {
                if (_customrio_Accuracy != value)
                {
                    if (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Custom)
                    {
                        ThrowError();
                        return;
                    }
                    _customrio_Accuracy = value;
                }
            }
        }

        /// <summary>
        /// -1 means the default AbsoluteEngineeringFactor from the same Constants row. Like the
        /// other custom setters, this one writes only on Custom contents.
        /// </summary>
        public int CustomRIO_EngineeringFactor
        {
            get
            {
                if (_customrio_EngineeringFactor == -1)
                    return (int)Constants.Unit_Accuracy_Engeneering_Default.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.AbsoluteEngineeringFactor.ToString()];
                return _customrio_EngineeringFactor;
            }
            private set
            {
                if (_customrio_EngineeringFactor != value)
                {
                    if (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Custom)
                    {
                        ThrowError();
                        return;
                    }
                    _customrio_EngineeringFactor = value;
                }
            }
        }

        /// <summary>
        /// CheckRange reads this. When the displayed text equals PositiveInfinityValue, it clears
        /// the error instead of checking bounds.
        /// </summary>
        public bool HideErrorWhenTextIsInfinity { get; set; }

        /// <summary>
        /// Appends "/s" to Unit.
        /// </summary>
        public bool IsRate { get; set; }

        /// <summary>
        /// Switches CheckRange from the Min/Max check to the split Min1/Max1 and Min2/Max2 checks.
        /// </summary>
        public bool IsACBinaryInputCalibration { get; set; }

        /// <summary>
        /// Max1 and Min1 bound the high part, and Max2 and Min2 the low part, of a calibration
        /// value split by DigitNumber in CheckRange.
        /// </summary>
        public double Max1
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return maximum1;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                maximum1 = value;
                CheckRange();
            }
        }

        public double Min1
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return minimum1;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                minimum1 = value;
                CheckRange();
            }
        }

        public double Max2
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return maximum2;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                maximum2 = value;
                CheckRange();
            }
        }

        public double Min2
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return minimum2;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                minimum2 = value;
                CheckRange();
            }
        }

        /// <summary>
        /// Number of low decimal digits split off in calibration checks. With DigitNumber 3, the
        /// value 12345 gives a high part of 12 and a low part of 345.
        /// </summary>
        public int DigitNumber { get; set; }

        /// <summary>
        /// Values beyond plus or minus this limit display as the infinity strings, and bounds
        /// beyond it switch their range check off. The default bounds of ±1E+16 are both beyond it,
        /// so a fresh content has no active Min/Max check.
        /// </summary>
        public double MyDoubleInfinityLimit = 1E+15;

        public bool AutoChangeDefaultSelectionBackColorIfBindedToTextbox { get; set; } = true;

        /// <summary>
        /// All public constructors chain here first for the shared defaults. Setting
        /// IsBindedToTextBox to false on a zero count changes nothing. The LinkToXRioData created
        /// here is what the link properties forward to.
        /// </summary>
        private Content()
        {
            ErrorWarnings = new List<ErrorWarning>();
            MenuItemNames = new List<string>();
            ToolTipText = "";
            DefaultBackColor = MySystem.Drawing.SystemColors.Window;
            DefaultSelectionBackColor = Color.Silver;
            DefaultSelectionForeColor = Color.Black;
            DefaultForeColor = Color.Black;
            PositiveInfinityValue = "+∞";
            NegativeInfinityValue = "-∞";
            LinkColor = Constants.LinkColor;
            BrokenColor = Constants.BrokenColor;
            ErrorColor = Constants.ErrorColor;
            ReadOnlyColor = MySystem.Drawing.SystemColors.Control;
            ShowError = true;
            Filter = "";
            ManualMultiplier = Multipliers.NoMultiplier;
            UseManualMultiplier = false;
            IsRate = false;
            ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail = false;
            IsBindedToTextBox = false;
            LinkToXrioData = new LinkToXRioData();
        }

        /// <summary>
        /// Det_Rio constructor: unit, factor and accuracy come from globalSetting's table at the
        /// format row. Fields are written directly, so only ReadOnlyChanged can fire.
        /// InitialContent does not run CheckRange, so HaveError stays false even if sValue lies
        /// outside min and max.
        /// </summary>
        public Content(GlobalSetting globalSetting, FormatTypes format, XRioDataContainer xRioData, TypeOfTextNumbers typesOfTextNumber = TypeOfTextNumbers.Number, double sValue = 0, double max = 1E+16, double min = -1E+16, bool readOnly = false, String positiveInfinityValue = "na", string negativeInfinityValue = "na", string linkAddress = "", bool useManulaMultiplier = false) : this()
        {
            XRioData = xRioData;
            Type_Det_Rio_Custom = Type_Det_Rio_Custom_s.Det_Rio;
            this.formatType = format;
            GlobalSetting = globalSetting;
            this.typeOfTextNumber = typesOfTextNumber;
            InitialContent(sValue, max, min, readOnly, positiveInfinityValue, negativeInfinityValue, useManulaMultiplier, Multipliers.NoMultiplier);
            CustomText = "";
            TextValueRelation = TextValueRelations.LinkToNext;
        }

        /// <summary>
        /// Custom constructor. Type_Det_Rio_Custom is set before the CustomRIO_* setters because
        /// those setters write only on a Custom content. The default arguments (the placeholder
        /// unit and -1) make the getters fall back to the Constants table for the format.
        /// </summary>
        public Content(FormatTypes format, string customrio_Unit = "XXXXXXXXXX", int customrio_EngineeringFactor = -1, int customrio_Accuracy = -1, TypeOfTextNumbers typesOfTextNumber = TypeOfTextNumbers.Number, double sValue = 0, double max = 1E+16, double min = -1E+16, bool readOnly = false, String positiveInfinityValue = "na", string negativeInfinityValue = "na", string linkAddress = "", bool useManulaMultiplier = false, Multipliers manualMultiPlier = Multipliers.NoMultiplier) : this()
        {
            Type_Det_Rio_Custom = Type_Det_Rio_Custom_s.Custom;
            this.formatType = format;
            CustomRIO_Unit = customrio_Unit;
            CustomRIO_EngineeringFactor = customrio_EngineeringFactor;
            CustomRIO_Accuracy = customrio_Accuracy;
            this.typeOfTextNumber = typesOfTextNumber;
            InitialContent(sValue, max, min, readOnly, positiveInfinityValue, negativeInfinityValue, useManulaMultiplier, manualMultiPlier);
            CustomText = "";
            TextValueRelation = TextValueRelations.LinkToNext;
        }

        /// <summary>
        /// Text constructor. The kind is set to Text before SText so that the SText setter accepts
        /// the value. The numeric fields get neutral values so that a later kind change starts from
        /// 0 within ±1E+16.
        /// </summary>
        public Content(String sText, bool readOnly = false) : this()
        {
            this.TextAlignment = DataGridViewContentAlignment.TopLeft;
            this.typeOfTextNumber = TypeOfTextNumbers.Text;
            SText = sText;
            ReadOnly = readOnly;
            ErrorMessage = "";
            HaveError = false;
            _Value = 0;
            maximum = 1E+16;
            minimum = -1E+16;
            CustomText = "";
            TextValueRelation = TextValueRelations.LinkToNext;
        }

        /// <summary>
        /// Same as the text constructor above, but also keeps the XRio data container used for
        /// linking.
        /// </summary>
        public Content(String sText, XRioDataContainer xRioData, bool readOnly = false) : this()
        {
            XRioData = xRioData;
            this.TextAlignment = DataGridViewContentAlignment.TopLeft;
            this.typeOfTextNumber = TypeOfTextNumbers.Text;
            SText = sText;
            ReadOnly = readOnly;
            ErrorMessage = "";
            HaveError = false;
            _Value = 0;
            maximum = 1E+16;
            minimum = -1E+16;
            CustomText = "";
            TextValueRelation = TextValueRelations.LinkToNext;
        }

        /// <summary>
        /// Copy constructor, used by Clone. Settings, link data, kind and source are copied first,
        /// because the FormatType, Max/Min and Value setters below check the kind and run
        /// CheckRange with the copied unit and accuracy. A Number_WithEmpty source gives _Value 0.
        /// A Number_WithEmpty_And_NowIsText source keeps its number through the field, because the
        /// Value setter would make the kind non-empty.
        /// </summary>
        public Content(Content other) : this()
        {
            GlobalSetting = other.GlobalSetting;
            this.typeOfTextNumber = other.TypeOfTextNumber;
            this.IsRate = other.IsRate;
            this.XRioData = other.XRioData;
            this.LinkToXrioData = other.LinkToXrioData.Clone();
            this.Type_Det_Rio_Custom = other.Type_Det_Rio_Custom;
            this.CustomRIO_Unit = other.CustomRIO_Unit;
            this.CustomRIO_Accuracy = other.CustomRIO_Accuracy;
            this.CustomRIO_EngineeringFactor = other.CustomRIO_EngineeringFactor;
            this.Lable = other.Lable;
            this.TextAlignment = other.TextAlignment;
            this.DefaultBackColor = other.DefaultBackColor;
            this.DefaultSelectionBackColor = other.DefaultSelectionBackColor;
            this.DefaultForeColor = other.DefaultForeColor;
            this.LinkColor = other.LinkColor;
            this.BrokenColor = other.BrokenColor;
            this.ReadOnlyColor = other.ReadOnlyColor;
            this.CanLinkToXRIO = other.CanLinkToXRIO;
            this.ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail = other.ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail;
            this.NegativeInfinityValue = other.NegativeInfinityValue;
            this.PositiveInfinityValue = other.PositiveInfinityValue;
            // The ReadOnly getter includes the Number_WithEmpty flag. A source that is read-only
            // only through that flag therefore gives a clone whose readOnly field is true.
            this.ReadOnly = other.ReadOnly;

            if (TypeOfTextNumber != TypeOfTextNumbers.Text)
            {
                this.FormatType = other.FormatType;
                Max = other.Max;
                Min = other.Min;
                this.IsACBinaryInputCalibration = other.IsACBinaryInputCalibration;
                this.DigitNumber = other.DigitNumber;
                this.Max1 = other.Max1;
                this.Min1 = other.Min1;
                this.Max2 = other.Max2;
                this.Min2 = other.Min2;

                if (TypeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty_And_NowIsText && TypeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty)
                    Value = other.Value;
                else
                {
                    if (TypeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty_And_NowIsText)
                        this._Value = 0;
                    else
                        _Value = other.Value;
                }
            }
            else
            {
                SText = other.SText;
            }

            ErrorMessage = other.ErrorMessage;
            HaveError = other.HaveError;
            ShowError = other.ShowError;
            // Tag is copied as its string form, so a non-string tag object arrives in the clone as
            // text.
            if (other.Tag == null)
                Tag = null;
            else
                Tag = other.Tag.ToString();
            this.Filter = other.Filter;

            // The menu names go into a new list, so later edits to one content's list do not show
            // in the other.
            if (other.MenuItemNames == null)
                MenuItemNames = null;
            else
                MenuItemNames = new List<string>(other.MenuItemNames);
            this.UseManualMultiplier = other.UseManualMultiplier;
            this.ManualMultiplier = other.ManualMultiplier;
            ReadAndWriteWhenLink = other.ReadAndWriteWhenLink;
            this.ToolTipText = other.ToolTipText;

            this.CustomText = other.CustomText;
            this.TextValueRelation = other.TextValueRelation;
        }

        ~Content()
        {
        }

        private void InitialContent(double sValue, double max, double min, bool readOnly, String positiveInfinityValue, string negativeInfinityValue, bool useManulaMultiplier, Multipliers manualMultiPlier)
        {
            this.TextAlignment = DataGridViewContentAlignment.TopRight;
            this.maximum = max;
            this.minimum = min;
            _Value = sValue;
            stext = "";
            ReadOnly = readOnly;
            PositiveInfinityValue = positiveInfinityValue;
            NegativeInfinityValue = negativeInfinityValue;
            ErrorMessage = "";
            HaveError = false;
            this.UseManualMultiplier = useManulaMultiplier;
            this.ManualMultiplier = manualMultiPlier;
        }

        /// <summary>
        /// Writing a number into an empty kind makes it non-empty first. Number_WithEmpty becomes
        /// Number and its read-only flag is cleared, and Number_WithEmpty_And_NowIsText becomes
        /// Number_WithoutEmpty_And_NowIsText. The value is always stored and range-checked. The
        /// return only tells whether the number differed, so writing 5 over 5 returns false but
        /// still reruns CheckRange.
        /// </summary>
        public bool SetValue(double value)
        {
            switch (this.TypeOfTextNumber)
            {
                case TypeOfTextNumbers.Number_WithEmpty:            
                    this.TypeOfTextNumber = TypeOfTextNumbers.Number;
                    isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly = false;
                    break;
                case TypeOfTextNumbers.Number_WithEmpty_And_NowIsText:         
                    this.TypeOfTextNumber = TypeOfTextNumbers.Number_WithoutEmpty_And_NowIsText;
                    break;
                case TypeOfTextNumbers.Text:
                    ThrowError();
                    break;
            }
            bool result = !(this._Value == value);
            this._Value = value;
            CheckRange();
            if (result)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Stores and checks the number but leaves the kind alone. This lets CopyNumeric copy a
        /// number into an empty kind without making it non-empty.
        /// </summary>
        public void SetValueWithoutChangeTypeOfTextNumber(double value)
        {
            this._Value = value;
            CheckRange();
        }
        
        /// <summary>
        /// Returns whether the text differed. Filter validation is left to TryParse.
        /// </summary>
        public bool SetSText(String value)
        {
            if (TypeOfTextNumber != TypeOfTextNumbers.Text)
                ThrowError();
            bool result = (this.stext != value);
            this.stext = value;
            if (result)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The kinds form three families: Number with Number_WithEmpty, the two *_NowIsText kinds,
        /// and Text alone. A move inside a family leaves isChanged false, and a move across
        /// families sets it, which on Det_Rio contents calls ThrowError. Example: Number to
        /// Number_WithEmpty stays in the family and turns on the read-only flag. Returns true for
        /// any kind that differs from the current one.
        /// </summary>
        public bool SetTypeOfTextNumber(TypeOfTextNumbers value)
        {
            if (value == this.typeOfTextNumber)
                return false;
            bool isChanged = false;
            switch (this.typeOfTextNumber)
            {
                case TypeOfTextNumbers.Number:
                    if (value != TypeOfTextNumbers.Number_WithEmpty)
                        isChanged = true;
                    break;
                case TypeOfTextNumbers.Number_WithEmpty:
                    if (value != TypeOfTextNumbers.Number)
                        isChanged = true;
                    break;
                case TypeOfTextNumbers.Number_WithoutEmpty_And_NowIsText:
                    if (value != TypeOfTextNumbers.Number_WithEmpty_And_NowIsText)
                        isChanged = true;
                    break;
                case TypeOfTextNumbers.Number_WithEmpty_And_NowIsText:
                    if (value != TypeOfTextNumbers.Number_WithoutEmpty_And_NowIsText)
                        isChanged = true;
                    break;
                case TypeOfTextNumbers.Text:
                default:
                    isChanged = true;
                    break;
            }
            if (isChanged && this.Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                ThrowError();
            isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly = (value == TypeOfTextNumbers.Number_WithEmpty);
            this.typeOfTextNumber = value;
            // Entering the empty text-like kind zeroes the stored number, so a later non-empty
            // read starts from 0.
            if (this.typeOfTextNumber == TypeOfTextNumbers.Number_WithEmpty_And_NowIsText)
                this._Value = 0;
            return true;
        }

        /// <summary>
        /// Sets the zero, read-only and empty state in one go by writing fields directly, so
        /// ReadOnlyChanged, the per-property events and CheckRange do not run. The empty switch
        /// stays inside the family: Number becomes Number_WithEmpty,
        /// Number_WithoutEmpty_And_NowIsText becomes Number_WithEmpty_And_NowIsText, and the
        /// reverse happens when _empty is false. It raises one ValueChanged and returns true only
        /// when riseValueChanged is set and something changed. Text contents are left alone.
        /// </summary>
        public bool SetValueAttribute(bool setZero, bool _readOnly, bool _empty, bool riseValueChanged = false)
        {
            switch (this.TypeOfTextNumber)
            {
                case TypeOfTextNumbers.Text:
                    return false;
            }
            bool zeroChanged = false;
            bool readOnlyChanged = false;
            bool emptyChanged = false;
            if (setZero && this._Value != 0)
            {
                this._Value = 0;
                zeroChanged = true;
            }
            if (_readOnly != this.readOnly)
            {
                this.readOnly = _readOnly;
                readOnlyChanged = true;
            }
            if (_empty)
            {
                if (this.typeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty && this.typeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty_And_NowIsText)
                {
                    this.typeOfTextNumber = (this.typeOfTextNumber == TypeOfTextNumbers.Number) ? TypeOfTextNumbers.Number_WithEmpty : TypeOfTextNumbers.Number_WithEmpty_And_NowIsText;
                    emptyChanged = true;
                }
            }
            else
            {
                if (this.typeOfTextNumber != TypeOfTextNumbers.Number && this.typeOfTextNumber != TypeOfTextNumbers.Number_WithoutEmpty_And_NowIsText)
                {
                    this.typeOfTextNumber = (this.typeOfTextNumber == TypeOfTextNumbers.Number_WithEmpty) ? TypeOfTextNumbers.Number : TypeOfTextNumbers.Number_WithoutEmpty_And_NowIsText;
                    emptyChanged = true;
                }
            }
            if (riseValueChanged && (zeroChanged | readOnlyChanged | emptyChanged))
            {
                this.OnValueChanged();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies kind, number and bounds from other. It returns false without copying when either
        /// side is Text or when kind, value and bounds already match. A Number_WithEmpty target, or
        /// one still carrying the read-only flag, is always refreshed. The value is copied without
        /// changing kind, so an empty source stays empty here.
        /// </summary>
        public bool CopyNumeric(Content other, bool riseValueChanged)
        {           
            if((other.TypeOfTextNumber == TypeOfTextNumbers.Text || TypeOfTextNumber == TypeOfTextNumbers.Text
                || (TypeOfTextNumber == other.TypeOfTextNumber && Value == other.Value && minimum == other.Min && maximum == other.Max))
                && typeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty && isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly == false)
                    return false;
            SetTypeOfTextNumber(other.typeOfTextNumber);
            SetValueWithoutChangeTypeOfTextNumber(other.Value);
            Min = other.Min;
            Max = other.Max;
            // SetTypeOfTextNumber returns early when the kinds already match, leaving the flag as
            // it was. So the flag is dropped here once the copied kind is anything other than
            // Number_WithEmpty.
            if (typeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty && isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly == true)
                isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly = false;
            if (riseValueChanged)
                OnValueChanged();
            return true;
        }

        public void SetCustomTextAndValueRelation(string customText, TextValueRelations textValueRelation)
        {
            this.CustomText = customText;
            TextValueRelation = textValueRelation;
        }

        private void ThrowError()
        { }

        /// <summary>
        /// The checks run in a fixed order, and the first one that hits sets HaveError and
        /// ErrorMessage and stops. The order is: the hidden infinity case, NaN, then either the
        /// four calibration bounds or Min and Max. ToString() here is the full display text, so the
        /// infinity case matches only when that text is exactly PositiveInfinityValue, as for the
        /// placeholder names the formatter returns without a unit.
        /// </summary>
        private void CheckRange()
        {
            if (ToString() == PositiveInfinityValue && HideErrorWhenTextIsInfinity)
            {
                this.HaveError = false;
                this.ErrorMessage = "";
                return;
            }

            if (double.IsNaN(_Value))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is n/a";
                return;
            }

            // Calibration splits the number by 10^DigitNumber. The integer quotient is checked
            // against Min1/Max1 and the remainder against Min2/Max2. Example: DigitNumber 2 and
            // _Value 1234 give 12 for the first pair and 34 for the second. Comparisons go through
            // Mathematics with Accuracy passed along, and any bound beyond MyDoubleInfinityLimit
            // is skipped.
            if (this.IsACBinaryInputCalibration && Min1 > -MyDoubleInfinityLimit && Mathematics.IsLess((int)(_Value / Math.Pow(10, DigitNumber)), Min1, Accuracy))
            {
                this.HaveError = true;
                // The message shows the bound formatted like the value, then the raw bound in
                // brackets.
                this.ErrorMessage = "Value is less than Min1 (Min1=" + this.ToString(false, Min1, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy) + "[" + Min1.ToString() + "]).";
                return;
            }

            if (this.IsACBinaryInputCalibration && Max1 < MyDoubleInfinityLimit && Mathematics.IsGreater((int)(_Value / Math.Pow(10, DigitNumber)), Max1, Accuracy))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is greater than Max1 (Max1=" + this.ToString(false, Max1, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy) + "[" + Max1.ToString() + "]).";
                return;
            }

            if (this.IsACBinaryInputCalibration && Min2 > -MyDoubleInfinityLimit && Mathematics.IsLess(_Value % Math.Pow(10, DigitNumber), Min2, Accuracy))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is less than Min2 (Min2=" + this.ToString(false, Min2, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy) + "[" + Min2.ToString() + "]).";
                return;
            }

            if (this.IsACBinaryInputCalibration && Max2 < MyDoubleInfinityLimit && Mathematics.IsGreater(_Value % Math.Pow(10, DigitNumber), Max2, Accuracy))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is greater than Max2 (Max2=" + this.ToString(false, Max2, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy) + "[" + Max2.ToString() + "]).";
                return;
            }

            // Plain numbers check only Min and Max, each skipped when it lies beyond
            // MyDoubleInfinityLimit.
            if (!this.IsACBinaryInputCalibration && Min > -MyDoubleInfinityLimit && Mathematics.IsLess(_Value, Min, Accuracy))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is less than Min (Min=" + this.ToString(false, Min, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy) + "[" + Min.ToString() + "]).";
                return;
            }

            if (!this.IsACBinaryInputCalibration && Max < MyDoubleInfinityLimit && Mathematics.IsGreater(_Value, Max, Accuracy))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is greater than Max (Max=" + this.ToString(false, Max, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy) + "[" + Max.ToString() + "]).";
                return;
            }
            this.HaveError = false;
            this.ErrorMessage = "";
            return;
        }

        /// <summary>
        /// Only Content instances can be equal. The comparison itself is the == operator applied to
        /// the two Content references.
        /// </summary>
        public override bool Equals(object o)
        {
            if (!(o is Content))
                return false;
            return this == (Content)o;
        }
        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Returns the bare number with engineering scaling undone, without unit, prefix or
        /// CustomText, through onlyReturnValue.
        /// </summary>
        public String GetShownValue()
        {
            return ToString(false, true);
        }

        /// <summary>
        /// Empty text-like kinds show nothing and Text shows SText. Numbers go to the private
        /// formatter with this content's absolute unit, factor and accuracy, plus the relative set
        /// for Det_Rio. Custom contents pass the absolute set twice because the formatter picks the
        /// relative set only for relative Det_Rio contents.
        /// </summary>
        public String ToString(bool forEdit, bool onlyReturnValue = false, bool forReport = false)
        {
            switch (TypeOfTextNumber)
            {
                case TypeOfTextNumbers.Number_WithEmpty_And_NowIsText:
                    return "";
                case TypeOfTextNumbers.Text:
                    return SText;
                default:
                    {
                        if (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Det_Rio)
                            return ToString(forEdit, Value, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy, onlyReturnValue, forReport);
                        else
                            return ToString(forEdit, Value, Unit, EngineeringFactor, Accuracy, RelativeUnit, RelativeEngineeringFactor, RelativeAccuracy, onlyReturnValue, forReport);
                    }
            }
        }

        /// <summary>
        /// Formats an arbitrary number with this content's unit and precision, without the
        /// CustomText prefix.
        /// </summary>
        public string ToString(double xValue)
        {
            switch (TypeOfTextNumber)
            {
                case TypeOfTextNumbers.Number_WithEmpty_And_NowIsText:
                    return "";
                case TypeOfTextNumbers.Text:
                    return SText;
                default:
                    {
                        if (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Det_Rio)
                            return ToString(false, xValue, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy, false, false, false);
                        else
                            return ToString(false, xValue, Unit, EngineeringFactor, Accuracy, RelativeUnit, RelativeEngineeringFactor, RelativeAccuracy, false, false, false);
                    }
            }
        }

        /// <summary>
        /// Steps: pick the absolute or relative unit, factor and accuracy; scale by the Det_Rio
        /// Multiplier and any manual multiplier; handle empty, NaN and infinity; round to accuracy;
        /// for a non-zero value with an engineering factor, pick an SI prefix and the number of
        /// decimals; finally join CustomText, number, prefix and unit.
        /// </summary>
        private string ToString(bool forEdit, double xValue, string AbsoluteUnit, int absoluteEngineeringFactor, int AbsoluteAccuracy, string relativeUnit, int relativeEngineeringFactor, int relativeAccuracy, bool onlyReturnValue = false, bool forReport = false, bool ShowCustomText=true)
        {
            int engineeringFactor = (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Det_Rio || !IsRelative) ? absoluteEngineeringFactor : relativeEngineeringFactor;
            int accuracy = (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Det_Rio || !IsRelative) ? AbsoluteAccuracy : relativeAccuracy;
            // When bound to a text box without showing the multiplier, the manual multiplier is
            // subtracted from accuracy and the value is not divided.
            if (UseManualMultiplier && IsBindedToTextBox && !ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail)
                accuracy -= (int)ManualMultiplier;
            string unit = (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Det_Rio || !IsRelative) ? AbsoluteUnit : relativeUnit;

            // Zero accuracy turns engineering notation off, so such a value is shown as a plain
            // rounded number.
            if (accuracy == 0)
                engineeringFactor = 0;
            // With a manual multiplier in use, the value is divided by 10 to its power, and its
            // description text replaces the SI prefix after the number.
            bool useMultiPlyer = UseManualMultiplier && (!IsBindedToTextBox || ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail);
            if (Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                xValue *= Multiplier;
            if (useMultiPlyer)
                xValue /= Math.Pow(10, (int)ManualMultiplier);
            int mod = 0;
            int mul = 0;
            string element = "";
            string format = "";
            int LastNumberOfMommayyez = 0;
            // Number_WithEmpty shows as empty text, even though it still holds a number.
            switch (TypeOfTextNumber)
            {
                case TypeOfTextNumbers.Number_WithEmpty:
                    return "";
            }
            // NaN shows as na.
            if (Double.IsNaN(xValue))
                return "na";
            // Beyond MyDoubleInfinityLimit the infinity string replaces the number. The
            // placeholder names No-Time, No-Trip, n/a and na are returned without a unit, and any
            // other string gets a space and the unit. Negative infinity always gets the unit.
            if (xValue > MyDoubleInfinityLimit)
            {
                if (PositiveInfinityValue == "No-Time" || PositiveInfinityValue == "No-Trip" || PositiveInfinityValue == "n/a" || PositiveInfinityValue == "na")
                    return PositiveInfinityValue;
                else
                    return PositiveInfinityValue + " " + unit;
            }
            else if (xValue < -MyDoubleInfinityLimit)
                return NegativeInfinityValue + " " + unit;
            // Rounding to accuracy decides whether the number counts as zero. A value that rounds
            // to 0 skips the prefix logic and is printed with engineeringFactor-1 decimals or
            // accuracy decimals.
            if (RoundNew(xValue, accuracy) != 0)
            {
                xValue = RoundNew(xValue, accuracy);
                // SI prefixes apply to Det_Rio contents, and to Custom ones only while bound to a
                // text box. They never apply while a manual multiplier is in use.
                if (engineeringFactor != 0 && !useMultiPlyer && (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Custom || IsBindedToTextBox))
                {
                    // First pass: mod is the digit position inside a group of three (0 for 1-9, 1
                    // for 10-99, 2 for 100-999), and mul is the group, so 0.5 gives mod 2 and mul
                    // -1. Below pico, mod is shifted down and mul held at -4. Above tera, mul is
                    // held at 4 with mod 3. The scaled value is rounded to engineeringFactor
                    // significant digits.
                    double number = Math.Log10(Math.Abs(xValue));
                    mod = (int)Math.Floor((number % 3 + 3) % 3);
                    mul = (int)Math.Floor(number / 3);
                    if (mul < -4)
                    {
                        mod += ((mul + 4) * 3);
                        mul = -4;
                    }

                    if (mul > 4)
                    {
                        mul = 4;
                        mod = 3;
                    }
                    xValue /= Math.Pow(10, 3 * mul);
                    xValue = RoundNew(xValue, engineeringFactor - 1 - mod);
                    xValue *= Math.Pow(10, 3 * mul);
                    // The second pass repeats the split because rounding can carry into the next
                    // group. Example with engineeringFactor 3 and accuracy 3, when the final
                    // rounding to accuracy changes nothing: 12345 gives mod 1 and mul 1, and
                    // 12.345 rounded to 1 decimal shows as 12.3 with k. 999.96 gives mod 2 and mul
                    // 0 and rounds to 1000, which this pass turns into 1.00 with k.
                    double Log10Value = Math.Log10(Math.Abs(xValue));
                    mod = (int)Math.Floor((Log10Value % 3 + 3) % 3);

                    mul = (int)Math.Floor(Log10Value / 3);
                    if (mul < -4)
                    {
                        mod += ((mul + 4) * 3);
                        mul = -4;
                    }
                    if (mul > 4)
                    {
                        mul = 4;
                        mod = 3;
                    }
                    xValue /= Math.Pow(10, 3 * mul);
                    xValue = RoundNew(xValue, engineeringFactor - 1 - mod);
                    xValue = RoundNew(xValue, accuracy - (int)ManualMultiplier);
                    // The decimals shown are the significant digits left after the mod+1 digits
                    // before the point. A negative count falls back to two decimals when the
                    // format is built.
                    LastNumberOfMommayyez = engineeringFactor - mod - 1;

                    switch (mul)
                    {
                        case -4:
                            element = "p";
                            break;
                        case -3:
                            element = "n";
                            break;
                        case -2:
                            element = "µ";
                            break;
                        case -1:
                            element = "m";
                            break;
                        case 0:
                            element = "";
                            break;
                        case 1:
                            element = "k";
                            break;
                        case 2:
                            element = "M";
                            break;
                        case 3:
                            element = "G";
                            break;
                        case 4:
                            element = "T";
                            break;
                    }
                }
                else
                {
                    // Without engineering notation, the decimals equal accuracy and the suffix is
                    // the manual multiplier's description, if any.
                    LastNumberOfMommayyez = accuracy;
                    element = useMultiPlyer ? ManualMultiplier.GetDescription() : "";
                }
            }
            else if (engineeringFactor != 0 && !useMultiPlyer && Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.Custom)
            {
                // On Det_Rio contents a value that rounds to zero keeps engineeringFactor-1
                // decimals, so factor 3 prints 0.00.
                LastNumberOfMommayyez = engineeringFactor - 1;
                element = "";
            }
            else
            {
                // Custom contents and manual multipliers take this route for zero. They use
                // engineeringFactor-1 decimals when there is a factor and accuracy decimals when
                // there is none.
                if (engineeringFactor != 0)
                    LastNumberOfMommayyez = engineeringFactor - 1;
                else
                    LastNumberOfMommayyez = accuracy;
                element = useMultiPlyer ? ManualMultiplier.GetDescription() : "";
            }
            // Reports print an exact zero as plain "0".
            if (forReport == true && xValue == 0)
                format = "0";
            else
                format = "{0:F" + (LastNumberOfMommayyez >= 0 ? LastNumberOfMommayyez : 2) + "}";
            // Multiplies the prefix scaling back in and returns the number's default string. For
            // example, 12.3 with mul 1 is multiplied by 1000 again.
            if (onlyReturnValue)
                return (xValue * Math.Pow(10, 3 * mul)).ToString();
            // With unit V, editing gives the number, prefix, a space and the unit (12.3k V), and
            // reports give prefix and unit with no space (12.3kV). Otherwise the result is a
            // space, the prefix and the unit (12.3 kV). Any CustomText and a space come first.
            return (TextValueRelation == TextValueRelations.LinkToNext && !string.IsNullOrEmpty(CustomText) && ShowCustomText? CustomText + " " : "") + string.Format(format, xValue) + (forEdit ? element + " " : (forReport ? "" : " ") + element) + unit;
        }

        /// <summary>
        /// A non-negative digit count rounds to that many decimals, capped at 15, the most
        /// Math.Round accepts, using its default round-to-even rule. A negative count rounds to a
        /// power of ten. For example, RoundNew(12345, -2) divides by 100, rounds 123.45 to 123 and
        /// multiplies back to 12300.
        /// </summary>
        public double RoundNew(double InputDigit, int NumberOfMommayyez)
        {
            double Result = 0;

            if (NumberOfMommayyez >= 0)
                Result = Math.Round(InputDigit, (NumberOfMommayyez <= 15 ? NumberOfMommayyez : 15));
            else
                Result = Math.Round(Math.Round(InputDigit / Math.Pow(10, Math.Abs(NumberOfMommayyez)), 0) * Math.Pow(10, Math.Abs(NumberOfMommayyez)), 0);
            return Result;
        }

        /// <summary>
        /// Parses user input into the content and returns false when HaveError ends up set.
        /// changedByUi is raised first so that the ValueChanged events fired by the setters below
        /// report a UI change.
        /// </summary>
        public bool TryParse(String xText)
        {
            changedByUi = true;
            double value = 0;
            // Text-like numbers treat blank input, or input that is only the unit, as clearing.
            // Value = 0 first makes the kind non-empty, then the kind is set back to
            // Number_WithEmpty_And_NowIsText, leaving the number at 0 and the display empty. Any
            // other input makes the kind non-empty and appends the unit when it is missing.
            if (this.TypeOfTextNumber == TypeOfTextNumbers.Number_WithEmpty_And_NowIsText || this.TypeOfTextNumber == TypeOfTextNumbers.Number_WithoutEmpty_And_NowIsText)
            {
                if (xText.Trim() == "" || (xText.Length >= Unit.Length && xText.Substring(xText.Length - Unit.Length, Unit.Length) == Unit && xText.Substring(0, xText.Length - Unit.Length).Trim() == ""))
                {
                    this.Value = 0;
                    this.TypeOfTextNumber = TypeOfTextNumbers.Number_WithEmpty_And_NowIsText;
                    xText = "";
                    return true;
                }
                TypeOfTextNumber = TypeOfTextNumbers.Number_WithoutEmpty_And_NowIsText;
                if ((xText.Length - Unit.Length < 0) ||(xText.Substring(xText.Length - Unit.Length, Unit.Length) != Unit))
                    xText = xText + " " + Unit;
            }
            if (TypeOfTextNumber != TypeOfTextNumbers.Text && TypeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty_And_NowIsText)
            {
                xText = xText.Trim();
                // Infinity spellings are matched case-insensitively together with the unit, such
                // as "inf V" or "+∞ V" for unit V. They store ±1E+16, which lies beyond
                // MyDoubleInfinityLimit and so displays as the infinity strings.
                if (string.Compare(xText, ("oo " + Unit).Trim(), true) == 0 ||
                   string.Compare(xText, ("inf " + Unit).Trim(), true) == 0 ||
                   string.Compare(xText, ("∞ " + Unit).Trim(), true) == 0 ||
                   string.Compare(xText, ("+oo " + Unit).Trim(), true) == 0 ||
                   string.Compare(xText, ("+inf " + Unit).Trim(), true) == 0 ||
                   string.Compare(xText, ("+∞ " + Unit).Trim(), true) == 0 ||
                   string.Compare(xText, (PositiveInfinityValue + " " + Unit).Trim(), true) == 0)
                {
                    Value = 1E+16;
                }
                else if (string.Compare(xText, ("-oo " + Unit).Trim(), true) == 0 ||
                         string.Compare(xText, ("-inf " + Unit).Trim(), true) == 0 ||
                         string.Compare(xText, ("-∞ " + Unit).Trim(), true) == 0 ||
                         string.Compare(xText, (NegativeInfinityValue + " " + Unit).Trim(), true) == 0)
                {
                    Value = -1E+16;
                }
                else
                {
                    // The unit is appended when missing and then cut off, so amount is the text
                    // before the unit. With unit V, "1.5k" becomes "1.5kV" and amount becomes
                    // "1.5k".
                    if (xText.Substring(Math.Max(0, xText.Length - UnitLength), Math.Min(UnitLength, xText.Length)) != Unit && UnitLength != 0)
                        xText += Unit;
                    string amount = xText.Substring(0, xText.Length - UnitLength);
                    // Three tries run in order. First the number-and-prefix pattern, then the same
                    // pattern with commas replaced by points (so "1,5k" reads as 1.5 and k), then
                    // a formula through Evaluate after dropping everything up to the last colon.
                    // An empty amount matches the pattern, but converting its empty value group
                    // throws and lands in the catch.
                    Match valueMatch = re.Match(amount);
                    try
                    {
                        if (valueMatch.Success)
                        {
                            value = Convert.ToDouble(valueMatch.Groups["value"].Value);
                        }
                        else
                        {
                            Match valueMatch2 = re.Match(amount.Replace(',', '.'));
                            if (valueMatch2.Success)
                            {
                                value = Convert.ToDouble(valueMatch2.Groups["value"].Value);
                                valueMatch = valueMatch2;
                            }
                            else
                            {
                                if (amount.Contains(":"))
                                {
                                    amount = amount.Substring(amount.LastIndexOf(":") + 1);
                                }
                                value = this.Evaluate(amount);
                            }
                        }
                        // On Det_Rio contents, relative input is multiplied by RelativeBaseValue
                        // and primary input is divided by PrimaryBaseValue before storing.
                        if (this.Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
                        {
                            if (IsRelative)
                                value *= RelativeBaseValue;
                            else if (IsPrimary)
                                value /= PrimaryBaseValue;
                        }
                        // The prefix letter picks the factor from Constants.ConversionFactors. A
                        // formula result looks up the multiplier group of the failed match
                        // instead. Any exception from conversion, evaluation or this lookup is
                        // caught and becomes the input error message.
                        value *= Constants.ConversionFactors[valueMatch.Groups["multiplier"].Value];
                        HaveError = false;
                        ErrorMessage = "";
                        // Writing through Value reruns CheckRange. An out-of-range number is
                        // therefore stored, but HaveError turns true and TryParse returns false.
                        this.Value = value;
                    }
                    catch
                    {
                        this.HaveError = true;
                        this.ErrorMessage = "Please enter correct number or equation";
                    }
                }
                return !HaveError;
            }
            else if (TypeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty_And_NowIsText)
            {
                // Text input is always stored. A non-empty Filter is a regular expression the text
                // must match somewhere for HaveError to stay false.
                this.SText = xText;
                if (this.Filter != string.Empty)
                {
                    Regex reFilter = new Regex(this.Filter);
                    this.HaveError = (!reFilter.IsMatch(xText));
                    if (this.HaveError)
                        this.ErrorMessage = "Format is not valid.";
                }
                else
                {
                    this.HaveError = false;
                    this.ErrorMessage = "";
                }
                return !this.HaveError;
            }
            changedByUi = false;
            return true;
        }

        /// <summary>
        /// Compiles the formula in memory as the body of a VB.NET function and runs it. The
        /// function offers a few constants, Math wrappers and the variables x1 to x30, and the text
        /// of its result is parsed back as a double. The formula runs as statements and needs a
        /// return, so "return sqrt(16)*2" gives 8. A rejected formula, or one that compiles with
        /// any warning or error, throws NotFiniteNumberException, which TryParse catches. Each call
        /// compiles a new assembly.
        /// </summary>
        public double Evaluate(string RequestFunction)
        {
            if (!IsSafeFormula(RequestFunction))
                throw new System.NotFiniteNumberException();
            VBCodeProvider oCodeProvider = new VBCodeProvider();
            CompilerParameters oCompilerParameters = new CompilerParameters();
            oCompilerParameters.GenerateInMemory = true;
            // x1 to x30 are declared for the formula to use, so an unused one is no warning.
            oCompilerParameters.CompilerOptions = "/nowarn:42024";
            string VbCode =
              @"Imports System
                Imports System.Collections.Generic
                Imports Microsoft.VisualBasic.Interaction
                Imports Microsoft.VisualBasic.Information
                Imports Microsoft.VisualBasic.Strings
                Imports Microsoft.VisualBasic
                Namespace dValuate
                  Class EvalRunTime
                    const PI=3.14159
                    const DISABLE=false
                    const ENABLE=true
                    const INF=double.PositiveInfinity
                    function MAX(a as double, b as double)
                        return Math.MAX(a,b)
                    end function
                    function MIN(a as double, b as double)
                        return Math.MIN(a,b)
                    end function
                    function floor(a as double)
                        return Math.floor(a)
                    end function
                    function abs(a as double)
                        return Math.Abs(a)
                    end function
                   function cos(a as double)
                        return Math.Cos(a)
                    end function
                    function sin(a as double)
                        return Math.Sin(a)
                    end function
                    function asin(a as double)
                        return Math.Asin(a)
                    end function
                    function acos(a as double)
                        return Math.Acos(a)
                    end function
                    function tan(a as double)
                        return Math.Tan(a)
                    end function
                    function atan(a as double)
                        return Math.Atan(a)
                    end function
                    function atan2(a as double, b as double)
                        return Math.Atan2(a,b)
                    end function
                    function sqrt(a as double)
                        return Math.Sqrt(a)
                    end function
                    function log(a as double)
                        return Math.Log(a)
                    end function
                    function log(a as double, b as double)
                        return Math.Log(a,b)
                    end function
                    function round(a as double, b as integer)
                        return Math.Round(a,b)
                    end function
                    function round(a as double)
                        return Math.Round(a,0)
                    end function
                    function exp(a as double)
                        return Math.Exp(a)
                    end function
                    Public Function EvaluateIt() As Object
                        Dim x1, x2, x3, x4, x5, x6, x7, x8, x9, x10, x11, x12, x13, x14, x15, x16, x17, x18, x19, x20, x21, x22, x23, x24, x25, x26, x27, x28, x29, x30 As Double
                        " + RequestFunction + @"
                      End Function
                   End Class
                End Namespace";

            CompilerResults cr = oCodeProvider.CompileAssemblyFromSource(oCompilerParameters, new string[] { VbCode });
            if (cr.Errors.HasWarnings || cr.Errors.HasErrors)
                throw new System.NotFiniteNumberException();
            object o = cr.CompiledAssembly.CreateInstance("dValuate.EvalRunTime");
            return double.Parse(o.GetType().GetMethod("EvaluateIt").Invoke(o, null).ToString());
        }

        /// <summary>
        /// Names a formula may use: those the generated class defines, plus Math, Pow and the VB
        /// keywords and operators listed. Matching ignores case, as VB does.
        /// </summary>
        private static readonly HashSet<string> formulaNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "PI", "INF", "DISABLE", "ENABLE", "MAX", "MIN", "floor", "abs", "cos", "sin", "asin", "acos", "tan", "atan", "atan2",
            "sqrt", "log", "round", "exp", "Math", "Pow", "return", "Mod", "And", "Or", "Not", "Xor", "AndAlso", "OrElse", "True", "False"
        };
        /// <summary>
        /// formulaCharacters allows only word characters, whitespace, points, arithmetic signs,
        /// backslash, caret, parentheses, commas and comparison signs. formulaIdentifier finds each
        /// word starting with a letter or underscore, so the e in 1e5 is not taken as a name.
        /// formulaVariable accepts x1 to x30 only.
        /// </summary>
        private static readonly Regex formulaCharacters = new Regex(@"^[\w\s\.\+\-\*/\\\^\(\),=<>]*$");
        private static readonly Regex formulaIdentifier = new Regex(@"\b[^\W\d]\w*");
        private static readonly Regex formulaVariable = new Regex(@"^x([1-9]|[12]\d|30)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Passes a formula only when every character is allowed and every identifier is a listed
        /// name or one of x1 to x30. A null formula is treated as empty. Example: "return x1+PI"
        /// passes, while "return Now" fails because Now is not listed.
        /// </summary>
        private static bool IsSafeFormula(string formula)
        {
            formula = formula ?? "";
            if (!formulaCharacters.IsMatch(formula))
                return false;
            foreach (Match identifier in formulaIdentifier.Matches(formula))
                if (!formulaNames.Contains(identifier.Value) && !formulaVariable.IsMatch(identifier.Value))
                    return false;
            return true;
        }

        /// <summary>
        /// Adopts c's kind through the property, so a real change raises ValueChanged.
        /// </summary>
        public void Change_NumberWithEmpty(Content c)
        {
            if (TypeOfTextNumber == TypeOfTextNumbers.Number || TypeOfTextNumber == TypeOfTextNumbers.Text)
                ThrowError();
            this.TypeOfTextNumber = c.TypeOfTextNumber;
        }

        /// <summary>
        /// Only Number_WithEmpty_And_NowIsText counts as empty here. Number_WithEmpty returns
        /// false.
        /// </summary>
        public bool CheckNumberIsEmpty()
        {
            if (TypeOfTextNumber == TypeOfTextNumbers.Number || TypeOfTextNumber == TypeOfTextNumbers.Text)
                ThrowError();
            return TypeOfTextNumber == TypeOfTextNumbers.Number_WithEmpty_And_NowIsText;
        }

        /// <summary>
        /// Number_WithEmpty counts as a number here even though the formatter shows it as empty
        /// text.
        /// </summary>
        public bool CheckIsNumber()
        {
            return (TypeOfTextNumber == TypeOfTextNumbers.Number_WithoutEmpty_And_NowIsText || TypeOfTextNumber == TypeOfTextNumbers.Number || TypeOfTextNumber == TypeOfTextNumbers.Number_WithEmpty);
        }

        public bool CheckIsText()
        {
            return (TypeOfTextNumber == TypeOfTextNumbers.Text);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A new instance with a cloned link and its own menu list. It shares the GlobalSetting and
        /// XRioData references and has no event subscribers.
        /// </summary>
        public Content Clone()
        {
            return new Content(this);
        }
        /// <summary>
        /// Overwrites this instance from other in place. The kind goes straight into the field, so
        /// no event fires and no flag changes for it. Bounds are written to fields and checked
        /// once, Value goes through its setter for non-empty kinds and may raise ValueChanged, and
        /// ReadOnly is set last, raising ReadOnlyChanged. Link data is copied into the existing
        /// LinkToXrioData.
        /// </summary>
        public void Copy(Content other)
        {
            Type_Det_Rio_Custom = other.Type_Det_Rio_Custom;
            CustomRIO_Unit = other.CustomRIO_Unit;
            CustomRIO_Accuracy = other.CustomRIO_Accuracy;
            CustomRIO_EngineeringFactor = other.CustomRIO_EngineeringFactor;
            Lable = other.Lable;
            IsRate = other.IsRate;
            LinkToXrioData.Copy(other.LinkToXrioData);
            this.DefaultBackColor = other.DefaultBackColor;
            this.DefaultSelectionBackColor = other.DefaultSelectionBackColor;
            this.DefaultForeColor = other.DefaultForeColor;
            this.DefaultSelectionForeColor = other.DefaultSelectionForeColor;
            this.LinkColor = other.LinkColor;
            this.BrokenColor = other.BrokenColor;
            this.ReadOnlyColor = other.ReadOnlyColor;
            this.typeOfTextNumber = other.TypeOfTextNumber;
            this.CanLinkToXRIO = other.CanLinkToXRIO;
            if (TypeOfTextNumber != TypeOfTextNumbers.Text)
            {
                this.FormatType = other.FormatType;
                this.maximum = other.Max;
                this.minimum = other.Min;
                CheckRange();

                if (TypeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty_And_NowIsText && TypeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty)
                    Value = other.Value;
                else
                {
                    if (TypeOfTextNumber != TypeOfTextNumbers.Number_WithEmpty_And_NowIsText)
                        this._Value = 0;
                    else
                        _Value = other.Value;
                }
            }
            else
            {
                SText = other.SText;
            }

            ManualMultiplier = other.ManualMultiplier;
            ErrorMessage = other.ErrorMessage;
            HaveError = other.HaveError;
            ShowError = other.ShowError;
            if (other.Tag == null)
                this.Tag = null;
            else
                this.Tag = other.Tag.ToString();
            // MenuItemNames is refilled in place, so this content keeps the list object it already
            // holds.
            if (other.MenuItemNames == null)
                MenuItemNames = null;
            else
            {
                MenuItemNames.Clear();
                for (int i = 0; i < other.MenuItemNames.Count; i++)
                    MenuItemNames.Add(other.MenuItemNames[i]);
            }
            this.ToolTipText = other.ToolTipText;
            CustomText = other.CustomText;
            TextValueRelation = other.TextValueRelation;
            ReadOnly = other.ReadOnly;
        }

        /// <summary>
        /// Scans one table row per FormatTypes member and returns the first format whose absolute
        /// or relative unit equals unit, also storing it in FormatType. With no match, it shows an
        /// error message box and returns DO_NOT_USE_NUMBEROFFORMAT_TYPE without changing
        /// FormatType.
        /// </summary>
        public FormatTypes GetFormatTypeByStringUnit(string unit)
        {
            for (int i = 0; i < EnumExtentions.Count(typeof(FormatTypes)); i++)
                if (unit == (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.OriginalUnit.ToString()] as NumberOfDecimalPlacesData).AbsoluteUnit ||
                   unit == (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.OriginalUnit.ToString()] as NumberOfDecimalPlacesData).RelativeUnit)
                {
                    FormatType = (FormatTypes)i;
                    return formatType;
                }
            MySystem.Windows.Forms.MessageBox.Show("Unknown Format Type!", "Error", MySystem.Windows.Forms.MessageBoxButtons.OK, MySystem.Windows.Forms.MessageBoxIcon.Error);
            return FormatTypes.DO_NOT_USE_NUMBEROFFORMAT_TYPE;
        }

        /// <summary>
        /// Text and Custom contents are always ready. A Det_Rio content needs GlobalSetting before
        /// its unit, factor and accuracy can be read.
        /// </summary>
        public bool IsReadyToRead()
        {
            if (TypeOfTextNumber == QuareLia.TypeOfTextNumbers.Text)
                return true;
            if (Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.Det_Rio)
            {
                if (GlobalSetting == null)
                        return false;
            }
            return true;
        }

        /// <summary>
        /// Re-reads the linked number: the block at Path is looked up and its value mapped through
        /// Factor and Offset, so a linked 2 with factor 1000 and offset 5 gives 2005. A block that
        /// is not found leaves Value unchanged and marks the link broken. An empty Path clears only
        /// the broken flag.
        /// </summary>
        public void UpdateValueByLink()
        {
            if (Path != "")
            {
                ParameterBlock linkedBlock = XRioData.XRio.GetBlockByPath(Path, "/", false) as ParameterBlock;
                // When a /CBCONFIGURATION/ path finds nothing, the same path under
                // /CBCONFIGURATION1/ is tried. If that one is found, it becomes the new Path, so
                // later updates go straight to it.
                if (linkedBlock == null && Path.Contains("/CBCONFIGURATION/"))
                {
                    string tempPath = Path.Replace("/CBCONFIGURATION/", "/CBCONFIGURATION1/");
                    linkedBlock = XRioData.XRio.GetBlockByPath(tempPath, "/", false) as ParameterBlock;
                    if (linkedBlock != null)
                    {
                        this.Path = tempPath;
                    }
                }
                if (linkedBlock != null)
                {
                    Value = linkedBlock.Data.ValueContent.Value * Factor + Offset;
                    IsLinkedToXRIO = true;
                    IsLinkBroken = false;
                }
                else
                {
                    IsLinkedToXRIO = true;
                    IsLinkBroken = true;
                }
            }
            else
            {
                IsLinkBroken = false;
            }
        }
        /// <summary>
        /// Stores path, factor and offset, then pulls the value at once through UpdateValueByLink.
        /// </summary>
        public void LinkToXrio(string path = "", double factor = 1, double offset = 0)
        {
            Path = path;
            Factor = factor;
            Offset = offset;
            UpdateValueByLink();
        }

        /// <summary>
        /// Copies another content's link settings into this one's link data, then reads the value.
        /// </summary>
        public void LinkToXrio( Content other)
        {
            LinkToXrioData.Copy(other.LinkToXrioData);
            UpdateValueByLink();
        }

        public void LinkToXrio()
        {
            UpdateValueByLink();
        }

        /// <summary>
        /// Resets to no path, factor 1 and offset 0, which map a value to itself. Value keeps
        /// whatever was last read.
        /// </summary>
        public void RemoveLink()
        {
            Path = "";
            Factor = 1;
            Offset = 0;
            IsLinkedToXRIO=false;
            IsLinkBroken = false;
        }

        /// <summary>
        /// null and -999 mean "keep the current value", so only the given parts change. The current
        /// values come from the getters, so a -1 default resolves to the table value and is then
        /// stored as a number on Custom contents.
        /// </summary>
        public void SetCustom_Unit_EngineeringFactor_Accuracy(string customrio_Unit = null, int customrio_EngineeringFactor = -999, int customrio_Accuracy = -999)
        {
            CustomRIO_Unit = (customrio_Unit != null) ? customrio_Unit : CustomRIO_Unit;
            CustomRIO_EngineeringFactor = (customrio_EngineeringFactor != -999) ? customrio_EngineeringFactor : CustomRIO_EngineeringFactor;
            CustomRIO_Accuracy = (customrio_Accuracy != -999) ? customrio_Accuracy : CustomRIO_Accuracy;
        }

        /// <summary>
        /// Always raises ValueChanged, even when the format is unchanged, because the unit and
        /// precision shown depend on it.
        /// </summary>
        public void ChangeFormatType(FormatTypes formatType)
        {
            FormatType = formatType;
            OnValueChanged();
        }

        #region For_Serializable

        /// <summary>
        /// Number pattern for TryParse. The value group holds an optional sign, digits with an
        /// optional point and an optional exponent. The multiplier group holds an optional
        /// one-letter SI prefix (m, u, µ, n, p, T, G, M, K or k). Spaces are allowed between and
        /// after them. Every part is optional, so blank text matches too.
        /// </summary>
        private static Regex re = new Regex(@"^(?<value>[-+]?\d*\.?\d*([eE][-+]?\d+)?)\s*(?<multiplier>[muµnpTGMKk]?)\s*$");

        protected Content(SerializationInfo info, StreamingContext context)
        {
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        #endregion

        /// <summary>
        /// Clears and drops the lists, disposes the link data and drops the settings and XRio
        /// references. Any exception during cleanup is swallowed. MyIsDisposing is set first, so it
        /// is true even when cleanup fails.
        /// </summary>
        public void Dispose()
        {
            try
            {
                MyIsDisposing = true;
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                    ErrorWarnings = null;
                }
                if (MenuItemNames != null)
                {
                    MenuItemNames.Clear();
                    MenuItemNames = null;
                }
                if (LinkToXrioData != null)
                {
                    LinkToXrioData.Dispose();
                    LinkToXrioData = null;
                }
                GlobalSetting = null;
                XRioData = null;
            }
            catch { }
        }

        /// <summary>
        /// Contents of the same kind compare by text with string.Compare or by stored number.
        /// Contents of different kinds return -1 whichever side is asked.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (typeOfTextNumber == (obj as Content).typeOfTextNumber)
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    return string.Compare(stext, (obj as Content).stext);
                else
                    if (_Value > (obj as Content)._Value)
                    return 1;
                else if (_Value < (obj as Content)._Value)
                    return -1;
                else
                    return 0;
            }
            else
                return -1;
        }
    }
}
