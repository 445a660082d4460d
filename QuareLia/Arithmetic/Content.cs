/*
 * Holds one editable cell value, which is either a text string or a double with limits, and
 * converts it to and from display text with unit, engineering prefix and rounding. Numeric
 * formatting comes either from a row of the global decimal-places table picked by FormatType
 * (det_Ft mode) or from per-instance custom unit, accuracy and engineering factor (CustomRio
 * mode); the constructor picks the mode. Typed input goes from TryParse, which strips the unit and
 * a multiplier letter or compiles a formula, through the Value setter into SetValue and
 * CheckRange, which keep HaveError and ErrorMessage in step with the limits, and then ValueChanged
 * is raised. The TypeOfTextNumber state decides which getters, formatting paths and XML forms
 * apply. Values can also be pulled from a linked XRio parameter block, and the whole state can be
 * copied, compared, and saved to or loaded from a compact XML form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.Serialization;
using QuareLia.DataManager;
using QuareLia.ComponentModel;
using QuareLia.Rio.ObjectModel;
using System.Xml.Linq;
using System.Windows.Forms;

namespace QuareLia.Arithmetic
{
    #region Content
    /// <summary>
    /// Class containing a double-precision floating point number with min, max, character number and engineering unit.
    /// </summary>
    [Serializable()]
    public class Content : ISerializable, IDisposable,IComparable
    {
        #region Fields and Properties
        #region Events

        /// <summary>
        /// Becomes true once Dispose starts and is not reset anywhere in this class.
        /// </summary>
        public bool MyIsDisposing;
        public event EventHandler<ContentChangedEventArgs> ValueChanged;
        public event EventHandler ReadOnlyChanged;
        /// <summary>
        /// Passes the previous value (null when the caller has none, e.g. a state switch) and the
        /// changedByUi flag, then clears the flag, so only the first event after TryParse is marked
        /// as coming from the user interface.
        /// </summary>
        public void OnValueChanged(object oldValue = null)
        {
            if (ValueChanged != null)
                ValueChanged(this, new ContentChangedEventArgs() { OldValue = oldValue, ChangedByUi = changedByUi });
            changedByUi = false;
        }
        /// <summary>
        /// Raised by every ReadOnly assignment, even when the new value equals the old one.
        /// </summary>
        public void OnReadOnlyChanged()
        {
            if (ReadOnlyChanged != null)
                ReadOnlyChanged(this, new EventArgs());
        }

        #endregion

        #region Special
        /// <summary>
        /// Special value for external use, for example the source row number in a settings screen
        /// </summary>
        public int Special { get; set; }
        #endregion

        #region ErrorWarnings

        /// <summary>
        /// List of errors while loading settings.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion

        #region GlobalSetting
        /// <summary>
        /// Source of the decimal-places table used by det_Ft contents; the CustomRio constructor
        /// leaves it null, and IsReadyToRead reports false for a det_Ft content that lacks it.
        /// </summary>
        GlobalSetting GlobalSetting { get; set; }
        #endregion

        #region NOD
        /// <summary>
        /// Picks the table row whose index is the integer value of FormatType and returns the
        /// object stored in its object column; a FormatType whose value is 3 reads row 3. Every
        /// det_Ft unit, accuracy, factor and multiplier getter goes through here, so GlobalSetting
        /// and its table must be present.
        /// </summary>
        NumberOfDecimalPlacesData NOD
        {
            get
            {
                return (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.colObject.ToString()]) as NumberOfDecimalPlacesData;
            }
        } 
        #endregion

        #region ManualMultiplier

        /// <summary>
        /// Its integer value is used as a power of ten in ToString: when the multiplier is shown,
        /// the value is divided by 10^(int)ManualMultiplier and its description becomes the unit
        /// prefix.
        /// </summary>
        public Multipliers ManualMultiplier { get; set; }
        #endregion

        #region TypeOfTextNumber

        /// <summary>
        /// The state that decides whether this content holds text, a number, or a number that may
        /// currently be empty; constructors, Copy and SetValueAttribute write the field directly to
        /// skip the transition checks and event of the property.
        /// </summary>
        TypeOfTextNumbers typeOfTextNumber;
        public TypeOfTextNumbers TypeOfTextNumber
        {
            get
            {
                return typeOfTextNumber;
            }
            set
            {
                // Only a real change of state raises ValueChanged, and that event carries no old
                // value.
                if (SetTypeOfTextNumber(value))
                    OnValueChanged();
            }
        }
        #endregion

        #region FormatType
        /// <summary>
        /// Index into the global decimal-places table (through NOD) and into the default table read
        /// by the CustomRIO_* getters.
        /// </summary>
        FormatTypes formatType;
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
        #endregion

        #region CustomText,TextValueRelation
        /// <summary>
        /// Prefix placed before the number, separated by a space, by the full ToString when
        /// TextValueRelation is TextBeforeValue and the text is not empty; ToString(double) leaves
        /// it out.
        /// </summary>
        public string CustomText { get; set; }
        public TextValueRelations TextValueRelation { get; set; }
        #endregion

        #region XRioData

        /// <summary>
        /// Container whose XRio tree UpdateValueByLink searches for the linked parameter block.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        #endregion

        #region LinkToXrioData
        /// <summary>
        /// Sole holder of link state; the properties below only forward to it, so cloning or
        /// copying this object carries the whole link.
        /// </summary>
        public LinkToXRioData LinkToXrioData { get; set; } 
        #endregion

        #region CanLinkToXRIO
        public bool CanLinkToXRIO { get; set; } 
        #endregion

        #region ReadAndWriteWhenLink
        public bool ReadAndWriteWhenLink { get; set; }
        #endregion


        #region IsLinkedToXRIO, IsLinkBroken, Path, Factor, Offset

        /// <summary>
        /// Both flags together give three link states that BackColor and GetXml use: not linked,
        /// linked, and linked but broken because the path was not found.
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

        /// <summary>
        /// Path, Factor and Offset are combined by UpdateValueByLink as source value × Factor +
        /// Offset.
        /// </summary>
        string Path
        {
            get { return LinkToXrioData.Path; }
            set { LinkToXrioData.Path = value; }
        }

        double Factor
        {
            get { return LinkToXrioData.Factor; }
            set { LinkToXrioData.Factor = value; }
        } //Xrio Factor
        double Offset
        {
            get { return LinkToXrioData.Offset; }
            set { LinkToXrioData.Offset = value; }
        } //Xrio Offset
        #endregion

        #region ToolTipText
        public string ToolTipText { get; set; }
        #endregion

        #region TextAlignment       
        public System.Windows.Forms.DataGridViewContentAlignment TextAlignment { get; set; }
        #endregion
 
        #region Filter
        public string Filter { get; set; }
        #endregion

        #region ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail
        public bool ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail { get; set; }
        #endregion

        #region IsBindedToTextBox

        /// <summary>
        /// Counts how many text boxes are bound, so the flag stays true until every binding has
        /// been released; releasing more often than binding stops at zero.
        /// </summary>
        int isBindedToTextBox;
        /// <summary>
        /// True while at least one binding is counted; ToString uses it to decide whether the
        /// manual multiplier is shown and whether CustomRio values get engineering prefixes.
        /// </summary>
        public bool IsBindedToTextBox
        {
            get { return isBindedToTextBox > 0; }
            set
            {
                if (value)
                    isBindedToTextBox++;
                else
                {
                    if (isBindedToTextBox > 0)
                        isBindedToTextBox--;
                }

                // Swaps the selection colour between Silver (unbound) and White (bound) only when
                // it still holds the other of these two defaults, so a colour set by a caller is
                // kept.
                if (AutoChangeDefaultSelectionBackColorIfBindedToTextbox)
                    if (IsBindedToTextBox && DefaultSelectionBackColor == System.Drawing.Color.Silver)
                    {
                        DefaultSelectionBackColor = System.Drawing.Color.White;
                    }
                    else if (!IsBindedToTextBox && DefaultSelectionBackColor == System.Drawing.Color.White)
                        DefaultSelectionBackColor = System.Drawing.Color.Silver;
            }

        } 
        #endregion

        #region AutoChangeDefaultSelectionBackColorIfBindedToTextbox
        public bool AutoChangeDefaultSelectionBackColorIfBindedToTextbox { get; set; } = true;
        #endregion

        #region MenuItemNames
        public List<string> MenuItemNames { get; set; }
        #endregion

        #region ShowError
        /// <summary>
        /// If Error is given, ShowError says whether error should be shown.
        /// </summary>
        public bool ShowError { get; set; }
        #endregion

        #region Colors

        public Color LinkColor { get; set; }
        public Color ReadOnlyColor { get; set; }
        public Color ErrorColor { get; set; }
        public Color BrokenColor { get; set; }
        public Color DefaultBackColor { get; set; }
        public Color DefaultSelectionBackColor { get; set; }
        public Color DefaultForeColor { get; set; }
        public Color DefaultSelectionForeColor { get; set; }
        #endregion

        #region Text

        /// <summary>
        /// The value as string, shows text according to units attached to the block.
        /// </summary>
        public string Text
        {
            get
            {
                return this.ToString();
            }
        }
        #endregion

        #region UnitLength
        /// <summary>
        /// The length of unit as string
        /// </summary>
        public int UnitLength
        {
            get
            {
                int uL = 0;
                // Zero for a null or empty unit; TryParse relies on this to skip appending and
                // stripping a unit.
                if (Unit != null && Unit != "")
                    uL = Unit.Length;
                return uL;
            }
        }
        #endregion

        #region ReadOnly

        /// <summary>
        /// Raw flag set by callers; the public getter also reports read-only while the state is
        /// NumberWithoutEmptyAndNowIsTextAndReadOnly.
        /// </summary>
        bool readOnly;
        /// <summary>
        /// Whether the input is only ReadOnly or not.
        /// isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly is null because when set TypeOfTextNumber to NumberWithoutEmptyAndNowIsTextAndReadOnly readOnly is true 
        /// but when set TypeOfTextNumber to NumberWithoutEmpty that is readonly is false
        /// </summary>
        public bool ReadOnly
        {
            // Either source makes the content read-only, so assigning false here does not clear
            // the state-based flag.
            get { return readOnly || isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly; }
            set {
                readOnly = value;
                OnReadOnlyChanged();
            }
        }
        #endregion

        #region ErrorMessage

        /// <summary>
        /// when HaveError is true shows the erro value or warning value.
        /// </summary>
        public string ErrorMessage { get; set; }
        #endregion

        #region HaveError

        public bool HaveError { get; set; }
        #endregion

        #region PositiveInfinityValue

        /// <summary>
        /// Shown instead of the number for values above MyDoubleInfinityLimit, and also accepted by
        /// TryParse as a positive-infinity keyword.
        /// </summary>
        public string PositiveInfinityValue { get; set; }
        #endregion

        #region NegativeInfinityValue

        public string NegativeInfinityValue { get; set; }
        #endregion

        #region BackColor

        /// <summary>
        /// Error colour wins only for numeric contents that have an error; otherwise a link sets
        /// the colour (broken or not), and an unlinked content uses the default or read-only
        /// colour.
        /// </summary>
        public Color BackColor
        {
            get
            {
                // Text contents never show the error colour here, even when a Filter mismatch set
                // HaveError.
                if (!this.HaveError || this.TypeOfTextNumber == TypeOfTextNumbers.Text)
                {
                    if (IsLinkedToXRIO)
                    {
                        if (IsLinkBroken)
                            return this.BrokenColor;
                        else
                            return this.LinkColor;
                    }
                    else
                        if (!ReadOnly)
                        return this.DefaultBackColor;
                    else
                        return this.ReadOnlyColor;
                }
                return this.ErrorColor;

            }
        }
        #endregion

        #region ForeColor

        public Color ForeColor
        {
            get
            {
                return this.DefaultForeColor;
            }
        }
        #endregion

        #region SelectionBackColor

        /// <summary>
        /// Same order as BackColor, with the default selection colour in place of the default back
        /// colour.
        /// </summary>
        public Color SelectionBackColor
        {
            get
            {
                if (!this.HaveError || this.TypeOfTextNumber == TypeOfTextNumbers.Text)
                {
                    if (IsLinkedToXRIO)
                    {
                        if (IsLinkBroken)
                            return this.BrokenColor;
                        else
                            return this.LinkColor;
                    }
                    else
                        if (!ReadOnly)
                        return this.DefaultSelectionBackColor;
                    else
                        return this.ReadOnlyColor;
                }
                return this.ErrorColor;
            }
        }
        #endregion

        #region SelectionForeColor
        public Color SelectionForeColor
        {
            get
            {
                return this.DefaultSelectionForeColor;
            }
        }
        #endregion

        #region Tag

        public object Tag { get; set; }
        #endregion

        #region Lable
        public string Lable { get; set; }
        #endregion

        #region UseManualMultiplier

        /// <summary>
        /// Use ManualMultiplier
        /// </summary>
        public bool UseManualMultiplier { get; set; }
        #endregion

        #region Value

        /// <summary>
        /// Stored value before the det_Ft Multiplier, manual multiplier or engineering prefix are
        /// applied; ToString scales it for display and TryParse undoes that scaling.
        /// </summary>
        double _Value;
        /// <summary>
        /// The value
        /// </summary>
        public double Value
        {
            get
            {
                // Text contents have no numeric value; the field still holds the 0 written by the
                // text constructors.
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return _Value;
            }
            set
            {
                // Important: if textOnly then no ValueChanged must be around
                double oldValue = _Value;
                // The old value is read before SetValue overwrites the field, so handlers get what
                // was there before the change.
                if (SetValue(value))
                    OnValueChanged(oldValue);
            }
        }

        #endregion

        #region SText

        string stext;
        /// <summary>
        /// The text
        /// </summary>
        public string SText
        {
            get
            {
                // Only Text contents carry a string in this field; numeric contents keep it empty.
                if (this.TypeOfTextNumber != TypeOfTextNumbers.Text)
                    this.ThrowError();
                return this.stext;
            }
            set
            {
                string oldValue = stext;
                // Raises ValueChanged with the previous string only when the text really changes.
                if (SetSText(value))
                    OnValueChanged(oldValue);
            }
        }
        #endregion

        #region Max

        /// <summary>
        /// Upper limit for normal values; CheckRange ignores it when it is at or above
        /// MyDoubleInfinityLimit.
        /// </summary>
        double maximum;
        /// <summary>
        /// Maximum value
        /// </summary>
        public double Max
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return this.maximum;
            }
            set
            {
                // The error state is re-evaluated at once: with Value 5, setting Max to 3 sets
                // HaveError and a "greater than Max" message without any change to the value.
                if (TypeOfTextNumber == TypeOfTextNumbers.Text) this.ThrowError();
                this.maximum = value;
                CheckRange();
            }
        }
        #endregion

        #region Min

        /// <summary>
        /// Lower limit for normal values; CheckRange ignores it when it is at or below
        /// -MyDoubleInfinityLimit.
        /// </summary>
        double minimum;
        /// <summary>
        /// Minimum value
        /// </summary>
        public double Min
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return this.minimum;
            }
            set
            {
                // Like Max, assigning a limit re-runs CheckRange, so the error flags always
                // reflect the newest pair of limits.
                if (TypeOfTextNumber == TypeOfTextNumbers.Text) this.ThrowError();
                this.minimum = value;
                CheckRange();
            }
        }
        #endregion

        #region Unit

        /// <summary>
        /// Engineering unit
        /// </summary>
        public string Unit
        {
            get
            {
                // A det_Ft content without GlobalSetting is not ready, and then the empty string
                // at the end is returned.
                if (!IsReadyToRead())
                    ThrowError();
                else
                {
                    switch (Type_Det_Rio_Custom)
                    {
                        case Type_Det_Rio_Custom_s.det_Ft:
                            // The two null checks guard the table lookup; when either is missing
                            // the placeholder below is returned.
                            if (GlobalSetting != null && GlobalSetting.NumberOfDecimalPlaces != null)
                            {
                                // The comparison with false is true only when NOD exists and is
                                // absolute; otherwise the relative unit is chosen.
                                if (NOD?.IsRelative == false)
                                    return NOD.AbsoluteUnit + (IsRate ? "/s" : "");
                                // Rate contents get "/s" appended, so a unit "V" becomes "V/s".
                                return NOD.RelativeUnit + (IsRate ? "/s" : "");
                            }
                            // Placeholder unit for a det_Ft content whose global table is missing.
                            return "???";
                        case Type_Det_Rio_Custom_s.CustomRio:
                            if (GlobalSetting != null)
                                ThrowError();
                            // CustomRio contents use their own unit, with the same "/s" suffix for
                            // rates.
                            return CustomRIO_Unit + (IsRate ? "/s" : "");
                    }
                }
                return "";
            }
        }

        #endregion

        #region EngineeringFactor

        /// <summary>
        /// 10^EngineeringFactor to be actually shown
        /// </summary>
        public int EngineeringFactor
        {
            get
            {
                // Default returned when the content is not ready; both modes overwrite it from
                // their own data.
                int NOD_C_AEF = 1;
                if (!IsReadyToRead())
                    ThrowError();
                else
                {
                    switch (Type_Det_Rio_Custom)
                    {
                        case Type_Det_Rio_Custom_s.det_Ft:
                            // The engineering factor works as a count of significant digits in
                            // ToString, taken from the relative or absolute column depending on
                            // the row.
                            NOD_C_AEF = NOD.IsRelative ? NOD.RelativeEngineeringFactor : NOD.AbsoluteEngineeringFactor;
                            break;
                        case Type_Det_Rio_Custom_s.CustomRio:
                            if (GlobalSetting != null)
                                ThrowError();
                            // May come from the default table when the stored custom factor is -1.
                            NOD_C_AEF = CustomRIO_EngineeringFactor;
                            break;
                    }
                }
                return NOD_C_AEF;
            }
        }
        #endregion

        #region Accuracy

        /// <summary>
        /// Number of digits after comma to be actually shown
        /// </summary>
        public int Accuracy
        {
            get
            {
                // Same default and mode selection as EngineeringFactor, but for digits after the
                // decimal point.
                int NOD_C_AA = 1;
                if (!IsReadyToRead())
                    ThrowError();
                else
                {
                    switch (Type_Det_Rio_Custom)
                    {
                        case Type_Det_Rio_Custom_s.det_Ft:
                            NOD_C_AA = NOD.IsRelative ? NOD.RelativeAccuracy : NOD.AbsoluteAccuracy;
                            break;
                        case Type_Det_Rio_Custom_s.CustomRio:
                            if (GlobalSetting != null)
                                ThrowError();
                            // May come from the default table when the stored custom accuracy is
                            // -1.
                            NOD_C_AA = CustomRIO_Accuracy;
                            break;
                    }
                }
                return NOD_C_AA;
            }
        }

        #endregion

        #region RelativeUnit

        /// <summary>
        /// Relative unit
        /// </summary>
        public string RelativeUnit
        {
            get
            {
                // Only det_Ft contents have relative data; other modes fall through to the empty
                // string.
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return NOD.RelativeUnit;
                else
                    ThrowError();
                return "";
            }
        }

        #endregion

        #region RelativeEngineeringFactor
        /// <summary>
        /// 10^EngineeringFactor to be actually shown for relative unit
        /// </summary>
        public int RelativeEngineeringFactor
        {
            get
            {
                // Fallback 1 is returned for CustomRio contents or when no global table is set.
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return NOD.RelativeEngineeringFactor;
                else
                    ThrowError();
                return 1;
            }
        }
        #endregion

        #region RelativeAccuracy

        /// <summary>
        /// Number of digits after comma to be actually shown for relative unit
        /// </summary>
        public int RelativeAccuracy
        {
            get
            {
                // Returns 1 for CustomRio contents and contents that are not ready, without any
                // further check.
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return NOD.RelativeAccuracy;
                return 1;
            }
        }
        #endregion

        #region IsPrimary
        /// <summary>
        /// True if this value should be split and displayed in main and relative unit
        /// </summary>
        public bool IsPrimary
        {
            get
            {
                // Read from the det_Ft table row; CustomRio contents get false.
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return NOD.IsPrimary;
                else
                    ThrowError();
                return false;
            }
        }
        #endregion

        #region IsRelative
        /// <summary>
        /// True if this value is a relative one
        /// </summary>
        public bool IsRelative
        {
            get
            {
                // ToString uses this to choose the relative or absolute unit, factor and accuracy
                // for det_Ft contents.
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return NOD.IsRelative;
                else
                    ThrowError();
                return false;
            }
        }
        #endregion

        #region Multiplier

        /// <summary>
        /// Multiplier for relevant of the engineering unit
        /// </summary>
        public double Multiplier
        {
            get
            {
                // ToString multiplies the stored value by this and TryParse divides typed input by
                // it, unless BlockMultiplier is set; with Multiplier 1000 a stored 0.5 is shown as
                // 500.
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return NOD.Multiplier;
                else
                    ThrowError();
                return 1;
            }
        }
        #endregion

        #region PrimaryBaseValue

        /// <summary>
        /// Actual Engineering value has been divided by this number
        /// </summary>
        public double PrimaryBaseValue
        {
            get
            {
                // Passed through from the det_Ft table row; CustomRio contents get 1.
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return NOD.PrimaryBaseValue;
                else
                    ThrowError();
                return 1;
            }
        }
        #endregion

        #region RelativeBaseValue
        /// <summary>
        /// Value of the relative engineering unit 
        /// </summary>
        public double RelativeBaseValue
        {
            get
            {
                // Passed through from the det_Ft table row; CustomRio contents get 1.
                if (IsReadyToRead() && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return NOD.RelativeBaseValue;
                else
                    ThrowError();
                return 1;
            }
        }
        #endregion

        #region CustomRIO_Unit

        /// <summary>
        /// The constructor default "XXXXXXXXXX" marks an unset custom unit.
        /// </summary>
        string _customrio_Unit;
        /// <summary>
        /// CustomRIO_Unit
        /// </summary>
        public string CustomRIO_Unit
        {
            get
            {
                // The marker makes the getter fall back to the absolute unit in the default table
                // row chosen by FormatType.
                if (_customrio_Unit != "XXXXXXXXXX")
                    return _customrio_Unit;
                else
                    return Constants.Unit_Accuracy_Engeneering_Default.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString()].ToString();

            }
            private set
            {
                // Stores a new unit only for CustomRio contents; in the other mode the value is
                // not stored, which is why constructors and Copy set Type_Det_Rio_Custom before
                // this property.
                if (_customrio_Unit != value)
                {
                    if (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.CustomRio)
                    {
                        ThrowError();
                        return;
                    }
                    _customrio_Unit = value;
                }
            }
        }

        #endregion

        #region CustomRIO_Accuracy
        /// <summary>
        /// The value -1 marks an unset custom accuracy.
        /// </summary>
        int _customrio_Accuracy;
        /// <summary>
        /// CustomRIO_Accuracy
        /// </summary>
        public int CustomRIO_Accuracy
        {
            get
            {
                // -1 makes the getter fall back to the absolute accuracy in the default table row
                // chosen by FormatType.
                if (_customrio_Accuracy == -1)
                    return (int)Constants.Unit_Accuracy_Engeneering_Default.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.colAbsoluteAccuracy.ToString()];
                else
                    return _customrio_Accuracy;
            }
            private set
            {
                // Like the unit setter, a new value is stored only in CustomRio mode.
                if (_customrio_Accuracy != value)
                {
                    if (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.CustomRio)
                    {
                        ThrowError();
                        return;
                    }
                    _customrio_Accuracy = value;
                }
            }
        }

        #endregion

        #region CustomRIO_EngineeringFactor
        /// <summary>
        /// The value -1 marks an unset custom engineering factor.
        /// </summary>
        int _customrio_EngineeringFactor;
        /// <summary>
        /// CustomRIO_EngineeringFactor
        /// </summary>
        public int CustomRIO_EngineeringFactor
        {
            get
            {
                // -1 makes the getter fall back to the absolute engineering factor in the default
                // table row chosen by FormatType.
                if (_customrio_EngineeringFactor == -1)
                    return (int)Constants.Unit_Accuracy_Engeneering_Default.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.colAbsoluteEngineeringFactor.ToString()];
                else
                    return _customrio_EngineeringFactor;
            }
            private set
            {
                // Like the unit setter, a new value is stored only in CustomRio mode.
                if (_customrio_EngineeringFactor != value)
                {
                    if (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.CustomRio)
                    {
                        ThrowError();
                        return;
                    }
                    _customrio_EngineeringFactor = value;
                }
            }
        }

        #endregion

        #region HideErrorWhenTextIsInfinity

        /// <summary>
        /// When set, CheckRange clears the error as soon as the displayed text equals
        /// PositiveInfinityValue, before any limit test.
        /// </summary>
        public bool HideErrorWhenTextIsInfinity { get; set; }
        #endregion

        #region IsRate
        public bool IsRate { get; set; }
        #endregion

        #region IsACBinaryInputCalibration

        /// <summary>
        /// Switches CheckRange from the Min/Max test to the split test on Min1/Max1 and Min2/Max2.
        /// </summary>
        public bool IsACBinaryInputCalibration { get; set; }
        #endregion

        #region Max1

        /// <summary>
        /// Upper limit for the high part of the value, i.e. the integer part of Value /
        /// 10^DigitNumber.
        /// </summary>
        double maximum1;

        /// <summary>
        /// this maximum will used when this content display instead of Max in AC Binary Input Calibration
        /// </summary>
        public double Max1
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return this.maximum1;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text) this.ThrowError();
                this.maximum1 = value;
                // Like Max, the setter re-runs CheckRange at once.
                CheckRange();
            }
        }
        #endregion

        #region Min1

        /// <summary>
        /// Lower limit for the high part of the value, i.e. the integer part of Value /
        /// 10^DigitNumber.
        /// </summary>
        double minimum1;

        /// <summary>
        /// this minimum will used when this content display instead of Min in AC Binary Input Calibration
        /// </summary>
        public double Min1
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return this.minimum1;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text) this.ThrowError();
                this.minimum1 = value;
                CheckRange();
            }
        }
        #endregion

        #region Max2

        /// <summary>
        /// Upper limit for the low part of the value, i.e. Value modulo 10^DigitNumber.
        /// </summary>
        double maximum2;

        /// <summary>
        /// this maximum will used when this content display instead of Max in AC Binary Input Calibration
        /// </summary>
        public double Max2
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return this.maximum2;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text) this.ThrowError();
                this.maximum2 = value;
                CheckRange();
            }
        }
        #endregion

        #region Min2

        /// <summary>
        /// Lower limit for the low part of the value, i.e. Value modulo 10^DigitNumber.
        /// </summary>
        double minimum2;

        /// <summary>
        /// this minimum will used when this content display instead of Min in AC Binary Input Calibration
        /// </summary>
        public double Min2
        {
            get
            {
                if (typeOfTextNumber == TypeOfTextNumbers.Text)
                    ThrowError();
                return this.minimum2;
            }
            set
            {
                if (TypeOfTextNumber == TypeOfTextNumbers.Text) this.ThrowError();
                this.minimum2 = value;
                CheckRange();
            }
        }
        #endregion

        #region DigitNumber
        /// <summary>
        /// Power of ten at which CheckRange splits the value for AC binary input calibration: with
        /// 3, a value of 12045 splits into 12 and 45.
        /// </summary>
        public int DigitNumber { get; set; }
        #endregion

        #region BlockMultiplier

        /// <summary>
        /// When true, det_Ft contents skip the Multiplier in both ToString and TryParse, so the
        /// stored value is shown and typed as is.
        /// </summary>
        public bool BlockMultiplier { get; set; }
        #endregion

        #region isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly

        /// <summary>
        /// Set and cleared by SetTypeOfTextNumber, SetValue and CopyNumeric as the state enters or
        /// leaves NumberWithoutEmptyAndNowIsTextAndReadOnly.
        /// </summary>
        bool isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly;
        #endregion

        #region Type_Det_Rio_Custom
        /// <summary>
        /// Chosen by the constructor: det_Ft takes formatting from the global table through NOD,
        /// CustomRio from the CustomRIO_* fields.
        /// </summary>
        Type_Det_Rio_Custom_s Type_Det_Rio_Custom;
        #endregion

        #region MyDoubleInfinityLimit
        /// <summary>
        /// Magnitude above which values are shown as infinity text and beyond which limits are
        /// treated as absent; TryParse writes ±1e16 for infinity keywords so they exceed it.
        /// </summary>
        public double MyDoubleInfinityLimit = 1000000000000000.0;//15           
        #endregion
        #region changedByUi
        /// <summary>
        /// Set by TryParse so that the next ValueChanged event reports a user-interface change;
        /// OnValueChanged resets it.
        /// </summary>
        bool changedByUi;
        #endregion

        #endregion

        #region Constructor

        #region Content()

        /// <summary>
        /// basic constructor initialize all fileds and properties
        /// </summary>
        Content()
        {
            // Shared defaults for every public constructor, which chain here first.
            ErrorWarnings = new List<ErrorWarning>();
            MenuItemNames = new List<string>();
            ToolTipText = "";
            DefaultBackColor = System.Drawing.SystemColors.Window;
            DefaultSelectionBackColor = System.Drawing.Color.Silver;
            DefaultSelectionForeColor = System.Drawing.Color.Black;
            DefaultForeColor = System.Drawing.Color.Black;
            PositiveInfinityValue = "+∞";
            NegativeInfinityValue = "-∞";
            LinkColor = Constants.LinkColor;
            BrokenColor = Constants.BrokenColor;
            ErrorColor = Constants.ErrorColor;
            ReadOnlyColor = System.Drawing.SystemColors.Control;
            ShowError = true;
            Filter = "";
            ManualMultiplier = Multipliers.NoMultiplier;
            UseManualMultiplier = false;
            IsRate = false;
            ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail = false;
            // Assigning false leaves the binding counter at zero and, because the selection colour
            // is Silver, leaves the colours unchanged.
            IsBindedToTextBox = false;
            // Created last; the forwarding link properties need it before any link call.
            LinkToXrioData = new LinkToXRioData();
        }
        #endregion

        #region Content(format, typesOfTextNumber, sValue, max, min, readOnly, losChar, unit)

        /// <summary>
        /// det_Ft constructor: formatting comes from the row of GlobalSetting's table selected by
        /// format.
        /// </summary>
        public Content(GlobalSetting GlobalSetting, FormatTypes format, XRioDataContainer xRioData, TypeOfTextNumbers typesOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty, double sValue = 0, double max = Constants.DoubleMax, double min = Constants.DoubleMin, bool readOnly = false, string positiveInfinityValue = "na", string negativeInfinityValue = "na", string linkAddress = "", bool useManulaMultiplier = false)
            : this()
        {
            XRioData = xRioData;

            // Mode, format, global settings and state are set before InitialContent because
            // ReadOnly and later getters depend on them.
            Type_Det_Rio_Custom = Type_Det_Rio_Custom_s.det_Ft;
            this.formatType = format; this.GlobalSetting = GlobalSetting; this.typeOfTextNumber = typesOfTextNumber;
            // InitialContent writes the value and limits to fields, so no CheckRange runs here: a
            // start value outside min..max is not flagged until the next value or limit
            // assignment.
            InitialContent(sValue, max, min, readOnly, positiveInfinityValue, negativeInfinityValue, useManulaMultiplier);

            CustomText = "";
            TextValueRelation = TextValueRelations.TextBeforeValue;
        }

        /// <summary>
        /// CustomRio constructor: the "XXXXXXXXXX" and -1 defaults make the getters fall back to
        /// the default table row for format.
        /// </summary>
        public Content(FormatTypes format, string customrio_Unit = "XXXXXXXXXX", int customrio_EngineeringFactor = -1, int customrio_Accuracy = -1, TypeOfTextNumbers typesOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty, double sValue = 0, double max = Constants.DoubleMax, double min = Constants.DoubleMin, bool readOnly = false, string positiveInfinityValue = "na", string negativeInfinityValue = "na", string linkAddress = "", bool useManulaMultiplier = false, Multipliers manualMultiPlier = Multipliers.NoMultiplier)
            : this()
        {
            // Must come before the CustomRIO_* assignments on the next line, whose private setters
            // store values only in CustomRio mode.
            Type_Det_Rio_Custom = Type_Det_Rio_Custom_s.CustomRio;
            this.formatType = format; this.CustomRIO_Unit = customrio_Unit; this.CustomRIO_EngineeringFactor = customrio_EngineeringFactor; this.CustomRIO_Accuracy = customrio_Accuracy; this.typeOfTextNumber = typesOfTextNumber;
            InitialContent(sValue, max, min, readOnly, positiveInfinityValue, negativeInfinityValue, useManulaMultiplier, manualMultiPlier);

            CustomText = "";
            TextValueRelation = TextValueRelations.TextBeforeValue;
        }
        #endregion

        #region Content(sText, readOnly)
        /// <summary>
        /// Content structure containing a text.
        /// </summary>
        /// <param name="sText">Text</param>
        /// <param name="readOnly">Whether input is read-only</param>
        public Content(string sText, bool readOnly = false)
            : this()
        {
            // Text constructor: left-aligned, no global settings and no custom unit data.
            TextAlignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            // The state is set to Text before SText so the SText setter accepts the string.
            typeOfTextNumber = TypeOfTextNumbers.Text;
            this.SText = sText; this.ReadOnly = readOnly;


            ErrorMessage = "";
            HaveError = false;
            // Neutral numeric fields so a later state change does not start from stray limits.
            _Value = 0;
            //new added for reorot
            maximum = Constants.DoubleMax; minimum = Constants.DoubleMin;

            CustomText = "";
            TextValueRelation = TextValueRelations.TextBeforeValue;
        }

        /// <summary>
        /// Same as the text constructor above, but also keeps the XRio container for linking.
        /// </summary>
        public Content(string sText, XRioDataContainer xRioData, bool readOnly = false)
            : this()
        {
            XRioData = xRioData;

            TextAlignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            typeOfTextNumber = TypeOfTextNumbers.Text;
            this.SText = sText; this.ReadOnly = readOnly;


            ErrorMessage = "";
            HaveError = false;
            _Value = 0;
            //new added for reorot
            maximum = Constants.DoubleMax; minimum = Constants.DoubleMin;

            CustomText = "";
            TextValueRelation = TextValueRelations.TextBeforeValue;
        }
        #endregion

        #region Content(Content)

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="other">The Content to copy</param>
        public Content(Content other)
            : this()
        {
            // Copy constructor; the order of assignments matters because several setters check the
            // state and mode.
            this.GlobalSetting = other.GlobalSetting;
            // State first, because FormatType, Max, Min, Value and SText below check it.
            typeOfTextNumber = other.TypeOfTextNumber;

            IsRate = other.IsRate;

            XRioData = other.XRioData;
            // The link data is cloned, so changing the copy's link does not touch the source.
            LinkToXrioData = other.LinkToXrioData.Clone();


            // Mode before the CustomRIO_* values, whose private setters store only in CustomRio
            // mode.
            Type_Det_Rio_Custom = other.Type_Det_Rio_Custom;
            CustomRIO_Unit = other.CustomRIO_Unit;
            CustomRIO_Accuracy = other.CustomRIO_Accuracy;
            CustomRIO_EngineeringFactor = other.CustomRIO_EngineeringFactor;
            this.Lable = other.Lable;

            this.TextAlignment = other.TextAlignment;

            this.DefaultBackColor = other.DefaultBackColor;
            this.DefaultSelectionBackColor = other.DefaultSelectionBackColor;
            this.DefaultForeColor = other.DefaultForeColor;

            this.LinkColor = other.LinkColor;
            this.BrokenColor = other.BrokenColor;
            this.ReadOnlyColor = other.ReadOnlyColor;

            CanLinkToXRIO = other.CanLinkToXRIO;

            this.ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail = other.ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail;


            NegativeInfinityValue = other.NegativeInfinityValue;
            PositiveInfinityValue = other.PositiveInfinityValue;
            // Assigned through the property, so ReadOnlyChanged fires, although no handler can be
            // attached yet.
            ReadOnly = other.ReadOnly;
            if (TypeOfTextNumber != TypeOfTextNumbers.Text)
            {
                // Limits are copied before the value so the CheckRange inside the Value setter
                // tests against the copied range.
                this.FormatType = other.FormatType;
                Max = other.Max;
                Min = other.Min;

                //new added for report
                IsACBinaryInputCalibration = other.IsACBinaryInputCalibration;
                DigitNumber = other.DigitNumber;
                Max1 = other.Max1;
                Min1 = other.Min1;
                Max2 = other.Max2;
                Min2 = other.Min2;

                // Normal numbers copy through the Value setter;
                // NumberWithoutEmptyAndNowIsTextAndReadOnly gets 0; an empty number keeps the
                // source's raw value without leaving the empty state.
                if (TypeOfTextNumber != TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty && TypeOfTextNumber != TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly)
                    Value = other.Value;  //Important:since value is inside min..max
                else if (TypeOfTextNumber != TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
                    this._Value = 0;  //Important:since value is inside min..max
                else
                    this._Value = other.Value;

            }
            else
            {
                this.SText = other.SText;


            }
            // Error fields are copied after the value so the source's verdict overrides the one
            // CheckRange just computed.
            this.ErrorMessage = other.ErrorMessage;
            this.HaveError = other.HaveError;
            this.ShowError = other.ShowError;

            // Tag is copied as its string form, not as the original object.
            if (other.Tag == null)
                Tag = null;
            else
                this.Tag = other.Tag.ToString();
            this.Filter = other.Filter;

            // A fresh list, so later menu edits on either side stay separate.
            if (other.MenuItemNames == null)
                MenuItemNames = null;
            else
                MenuItemNames = new List<string>(other.MenuItemNames);

            this.UseManualMultiplier = other.UseManualMultiplier;
            this.ManualMultiplier = other.ManualMultiplier;
            ReadAndWriteWhenLink = other.ReadAndWriteWhenLink;
            this.ToolTipText = other.ToolTipText;
            this.CustomText = other.CustomText;
            TextValueRelation = other.TextValueRelation;

        } 
        #endregion

        ~Content() { }
        #endregion

        #region Other

        /// <summary>
        /// Writes value and limits straight to fields, with no CheckRange and no ValueChanged, and
        /// clears any error.
        /// </summary>
        void InitialContent(double sValue, double max, double min, bool readOnly, string positiveInfinityValue, string negativeInfinityValue, bool useManulaMultiplier, Multipliers manualMultiPlier = Multipliers.NoMultiplier)
        {
            TextAlignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            this.maximum = max; this.minimum = min; this._Value = sValue; this.stext = "";
            this.ReadOnly = readOnly;
            PositiveInfinityValue = positiveInfinityValue;
            NegativeInfinityValue = negativeInfinityValue;

            ErrorMessage = "";
            HaveError = false;
            this.UseManualMultiplier = useManulaMultiplier;
            this.ManualMultiplier = manualMultiPlier;

        }

        /// <summary>
        /// Leaves the empty or text-read-only states first, then stores the value and re-checks the
        /// range; returns true only when the number changed.
        /// </summary>
        public bool SetValue(double value)
        {
            switch (TypeOfTextNumber)
            {
                case TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly:
                    {
                        // Going through the property raises its own ValueChanged (with no old
                        // value) before the Value setter raises a second one.
                        TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                        this.isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly = false;
                        break;
                    }
                case TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty:
                    {
                        // Typing or assigning a number into an empty content turns it into a
                        // filled number, again raising a state-change event.
                        this.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
                        break;
                    }
                case TypeOfTextNumbers.Text:
                    {
                        this.ThrowError(); break;
                    }
                case TypeOfTextNumbers.NumberWithoutEmpty:
                    {
                        break;
                    }
            }

            // Exact floating-point comparison: 0.1 + 0.2 versus 0.3 counts as a change.
            bool changed = (this._Value != value);
            this._Value = value;

            // Runs even when the value is unchanged, so the error state follows any limit change
            // made in between.
            CheckRange();

            if (changed)
                return true;

            return false;

        }
        /// <summary>
        /// Used by CopyNumeric, which sets the state itself beforehand; raises no event.
        /// </summary>
        public void SetValueWithoutChangeTypeOfTextNumber(double value)
        {
            this._Value = value;


            CheckRange();
            return;


        }

        /// <summary>
        /// Returns whether the string changed, so the SText setter can skip an event for identical
        /// text.
        /// </summary>
        public bool SetSText(string value)
        {
            if (this.TypeOfTextNumber != TypeOfTextNumbers.Text)
                this.ThrowError();
            bool changed = this.stext != value;
            this.stext = value;
            if (changed)
                return true;
            return false;

        }

        /// <summary>
        /// Returns true whenever the state differs, so the TypeOfTextNumber setter raises
        /// ValueChanged; an empty target also resets the stored value to 0.
        /// </summary>
        public bool SetTypeOfTextNumber(TypeOfTextNumbers value)
        {
            if (value == this.typeOfTextNumber)
                return false;


            //For Special case temporire
            bool criticalChange = false;
            // Only the two pairs NumberWithoutEmpty ↔ NumberWithoutEmptyAndNowIsTextAndReadOnly
            // and NumberWithEmptyandNowIsEmpty ↔ NumberWithEmptyandNowIsNumber count as normal;
            // anything else, including anything from or to Text, is marked critical.
            switch (typeOfTextNumber)
            {
                case TypeOfTextNumbers.NumberWithoutEmpty: if (value != TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly) criticalChange = true; break;
                case TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly: if (value != TypeOfTextNumbers.NumberWithoutEmpty) criticalChange = true; break;
                case TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty: if (value != TypeOfTextNumbers.NumberWithEmptyandNowIsNumber) criticalChange = true; break;
                case TypeOfTextNumbers.NumberWithEmptyandNowIsNumber: if (value != TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty) criticalChange = true; break;
                case TypeOfTextNumbers.Text:
                default: criticalChange = true; break;

            }


            // A critical change is reported only for det_Ft contents; CustomRio contents may
            // switch freely.
            if (criticalChange && Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                this.ThrowError();
            // Keeps the extra read-only flag in step with the new state, so ReadOnly reports true
            // only while the text-read-only state lasts.
            if (value == TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly)
                isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly = true;
            else isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly = false;

            this.typeOfTextNumber = value;
            if (typeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
                _Value = 0;

            return true;
        }

        /// <summary>
        /// Changes value, read-only flag and empty state in one call by writing fields directly, so
        /// no range check, ReadOnlyChanged or per-field event happens; at most one ValueChanged is
        /// raised at the end.
        /// </summary>
        public bool SetValueAttribute(bool setZero, bool _readOnly, bool _empty, bool riseValueChanged = false)
        {
            if (typeOfTextNumber == TypeOfTextNumbers.Text) return false;
            bool valueChanged = false, readOnlyChanged = false, emptyChanged = false;
            // setZero only matters when the value is not already 0.
            if (setZero && this._Value != 0)
            {
                this._Value = 0;
                valueChanged = true;
            }
            // The raw flag is written, not the property, so ReadOnlyChanged is not raised.
            if (this.readOnly != _readOnly)
            {
                this.readOnly = _readOnly;
                readOnlyChanged = true;
            }
            if (this.TypeOfTextNumber != TypeOfTextNumbers.Text)
            {
                if (_empty)
                {
                    if (this.TypeOfTextNumber != TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly && this.TypeOfTextNumber != TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
                    {
                        // Making a number empty-able moves NumberWithoutEmpty to
                        // NumberWithEmptyandNowIsNumber and a filled empty-able number to
                        // NumberWithEmptyandNowIsEmpty.
                        this.typeOfTextNumber = (this.typeOfTextNumber == TypeOfTextNumbers.NumberWithoutEmpty ? TypeOfTextNumbers.NumberWithEmptyandNowIsNumber : TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty);
                        emptyChanged = true;
                    }
                }
                else
                {
                    if (this.TypeOfTextNumber != TypeOfTextNumbers.NumberWithoutEmpty && this.TypeOfTextNumber != TypeOfTextNumbers.NumberWithEmptyandNowIsNumber)
                    {
                        // The reverse: NumberWithoutEmptyAndNowIsTextAndReadOnly becomes
                        // NumberWithoutEmpty and an empty number becomes a filled one.
                        this.typeOfTextNumber = (this.typeOfTextNumber == TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly ? TypeOfTextNumbers.NumberWithoutEmpty : TypeOfTextNumbers.NumberWithEmptyandNowIsNumber);
                        emptyChanged = true;
                    }
                }
            }
            // Returns true only when an event was raised, not merely when something changed.
            if (riseValueChanged && (valueChanged || readOnlyChanged || emptyChanged))
            {
                OnValueChanged();
                return true;
            }

            return false;

        }
        /// <summary>
        /// Copies state, value and limits from another numeric content; returns false and copies
        /// nothing when either side is text or when all four already match, unless this content is
        /// in the text-read-only state.
        /// </summary>
        public bool CopyNumeric(Content other, bool riseValueChanged)
        {
            if ((other.TypeOfTextNumber == TypeOfTextNumbers.Text || this.typeOfTextNumber == TypeOfTextNumbers.Text || (this.typeOfTextNumber == other.TypeOfTextNumber && this._Value == other.Value && this.minimum == other.Min && this.maximum == other.Max)) && this.typeOfTextNumber != TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly && !isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly)
                return false;
            // SetTypeOfTextNumber is called directly so no state event is raised here.
            this.SetTypeOfTextNumber(other.typeOfTextNumber);

            this.SetValueWithoutChangeTypeOfTextNumber(other.Value);
            // Min then Max each run CheckRange, so the final error state reflects the value
            // against both copied limits.
            this.Min = other.Min; this.Max = other.Max;


            // Clears the extra read-only flag when the copied state is not the text-read-only one.
            if (typeOfTextNumber != TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly && isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly)
                isReadonlyFor_NumberWithoutEmptyAndNowIsTextAndReadOnly = false;

            if (riseValueChanged)
                OnValueChanged();
            return true;

        }
        public void SetCustomTextAndValueRelation(string customText, TextValueRelations textValueRelation)
        {
            CustomText = customText;
            TextValueRelation = textValueRelation;
        }


        /// <summary>
        /// Called wherever a member is used in a state or mode that does not support it.
        /// </summary>
        void ThrowError()
        {
        }
        /// <summary>
        /// Recomputes HaveError and ErrorMessage from the current value; the checks run in order
        /// and the first match wins, so NaN hides any limit error and the calibration tests replace
        /// the plain Min/Max test.
        /// </summary>
        void CheckRange()
        {


            // Formats the value first; with HideErrorWhenTextIsInfinity an infinity display such
            // as a stored 1e16 clears the error before any limit is looked at.
            if (ToString() == PositiveInfinityValue && HideErrorWhenTextIsInfinity)
            {
                this.HaveError = false;
                this.ErrorMessage = "";
            }
            else if (double.IsNaN(this._Value))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is n/a";
            }
            else if (IsACBinaryInputCalibration && Min1 > -MyDoubleInfinityLimit && Mathematics.IsLess((int)(this._Value / Math.Pow(10, DigitNumber)), Min1, Accuracy))
            {
                // Calibration high part: with DigitNumber 3 and value 12045, (int)(12045 / 1000) =
                // 12 is compared with Min1 and Max1, using Accuracy as the comparison precision.
                this.HaveError = true;
                // The message shows the limit formatted like the value, followed by its raw number
                // in brackets.
                this.ErrorMessage = "Value is less than Min1 (Min1=" + this.ToString(false, Min1, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy, false, false) + "[" + Min1 + "]).";
            }
            else if (IsACBinaryInputCalibration && Max1 < MyDoubleInfinityLimit && Mathematics.IsGreater((int)(this._Value / Math.Pow(10, DigitNumber)), Max1, Accuracy))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is greater than Max1 (Max1=" + this.ToString(false, Max1, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy, false, false) + "[" + Max1 + "]).";
            }
            else if (IsACBinaryInputCalibration && Min2 > -MyDoubleInfinityLimit && Mathematics.IsLess(this._Value % Math.Pow(10, DigitNumber), Min2, Accuracy))
            {
                // Calibration low part: 12045 % 1000 = 45 is compared with Min2 and Max2.
                this.HaveError = true;
                this.ErrorMessage = "Value is less than Min2 (Min2=" + this.ToString(false, Min2, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy, false, false) + "[" + Min2 + "]).";
            }
            else if (IsACBinaryInputCalibration && Max2 < MyDoubleInfinityLimit && Mathematics.IsGreater(this._Value % Math.Pow(10, DigitNumber), Max2, Accuracy))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is greater than Max2 (Max2=" + this.ToString(false, Max2, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy, false, false) + "[" + Max2 + "]).";
            }
            else if (!IsACBinaryInputCalibration && Min > -MyDoubleInfinityLimit && Mathematics.IsLess(this._Value, Min, Accuracy))
            {
                // Ordinary case: the whole value against Min and Max, each limit skipped when it
                // is beyond ±MyDoubleInfinityLimit.
                this.HaveError = true;
                this.ErrorMessage = "Value is less than Min (Min=" + this.ToString(false, Min, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy,false,false) + "[" + Min + "]).";
            }
            else if (!IsACBinaryInputCalibration && Max < MyDoubleInfinityLimit && Mathematics.IsGreater(this._Value, Max, Accuracy))
            {
                this.HaveError = true;
                this.ErrorMessage = "Value is greater than Max (Max=" + this.ToString(false, Max, Unit, EngineeringFactor, Accuracy, Unit, EngineeringFactor, Accuracy,false,false) + "[" + Max + "]).";
            }
            else
            {
                // Reached when no check fails, which also clears an earlier parse error.
                this.HaveError = false;
                this.ErrorMessage = "";
            }
        }

        #endregion
        #region Override

        /// <summary>
        /// No == operator is declared in this class, so two contents are equal only when they are
        /// the same object; this matches the inherited GetHashCode.
        /// </summary>
        public override bool Equals(object o)
        {
            if (!(o is Content))
                return false;
            return (this == (Content)o);

        }
        /// <summary>
        /// Full display text with unit and custom text; the Text property returns the same string.
        /// </summary>
        public override string ToString()
        {
            return this.ToString(false, false);
        }

        /// <summary>
        /// Only the scaled number without unit or prefix, for cases that need the value itself.
        /// </summary>
        public string GetShownValue()
        {
            return this.ToString(false, true);
        }
        /// <summary>
        /// An empty number shows nothing; det_Ft numbers pass both absolute and relative formatting
        /// data, CustomRio numbers pass their absolute data twice; text returns SText.
        /// </summary>
        public string ToString(bool forEdit, bool onlyReturnValue = false, bool forReport = false)
        {
            if (this.TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty) return "";
            if (TypeOfTextNumber != TypeOfTextNumbers.Text)
                if (Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return this.ToString(forEdit, this.Value, this.Unit, this.EngineeringFactor, this.Accuracy, this.RelativeUnit, this.RelativeEngineeringFactor, this.RelativeAccuracy, onlyReturnValue, forReport);
                else
                    return this.ToString(forEdit, this.Value, this.Unit, this.EngineeringFactor, this.Accuracy, this.Unit, this.EngineeringFactor, this.Accuracy, onlyReturnValue, forReport);
            return this.SText;
        }

        /// <summary>
        /// returns the string form of this Content.
        /// </summary>
        /// <param name="xValue">override value  </param>
        /// <returns>string form of Content</returns>
        public string ToString(double xValue)
        {
            // Same dispatch as above for a value other than the stored one, e.g. a limit, and with
            // the custom text left out.
            if (this.TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
                return "";
            if (TypeOfTextNumber != TypeOfTextNumbers.Text)
                if (Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft)
                    return this.ToString(false, xValue, this.Unit, this.EngineeringFactor, this.Accuracy, this.RelativeUnit, this.RelativeEngineeringFactor, this.RelativeAccuracy, false, false, false);
                else
                    return this.ToString(false, xValue, this.Unit, this.EngineeringFactor, this.Accuracy, this.Unit, this.EngineeringFactor, this.Accuracy, false, false, false);
            return this.SText;

        }

        /// <summary>
        /// Builds the display string: picks absolute or relative data, applies multipliers, handles
        /// NaN and infinity, rounds, chooses an engineering prefix and then formats.
        /// </summary>
        string ToString(bool forEdit, double xValue, string AbsoluteUnit, int absoluteEngineeringFactor, int AbsoluteAccuracy, string relativeUnit, int relativeEngineeringFactor, int relativeAccuracy, bool onlyReturnValue = false, bool forReport = false, bool ShowCustomText = true)
        {
            // Relative data is chosen only for det_Ft rows marked relative; CustomRio contents
            // always use the first set.
            int engineeringFactor = (!(Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft) || !IsRelative ? absoluteEngineeringFactor : relativeEngineeringFactor);
            int accuracy = (!(Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft) || !IsRelative ? AbsoluteAccuracy : relativeAccuracy);
            // A bound text box that hides the manual multiplier loses as many decimals as the
            // multiplier's power.
            if (UseManualMultiplier && IsBindedToTextBox && !ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail)
                accuracy -= (int)ManualMultiplier;
            string unit = (!(Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft) || !IsRelative ? AbsoluteUnit : relativeUnit);
            // An accuracy of 0 turns off engineering prefixes and the significant-digit rounding
            // below.
            if (accuracy == 0)
                engineeringFactor = 0;//if accuracy==0 don't multiply

            // The manual multiplier is shown unless a bound text box hides it.
            bool showManualMultiplier = UseManualMultiplier && (!IsBindedToTextBox || ShowMultiPlyerIfBindedToTextBox_OnlyForBlockDetail);
            //  the shown value includes the multiplier of the engineering unit
            if (Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft && !BlockMultiplier)
                xValue = xValue * Multiplier;
            // With (int)ManualMultiplier equal to 3, a value of 12000 is shown as 12 with the
            // multiplier's description as prefix.
            if (showManualMultiplier)
                xValue = xValue / Math.Pow(10, (int)ManualMultiplier);

            // exp2 is the power of 1000 for the prefix and exp1 the digits above the prefix unit;
            // both stay 0 outside the engineering branch, which onlyReturnValue relies on.
            int exp1 = 0, exp2 = 0, index = 0;
            string unitPrefix = "", format = "";
            int numberOfAfterDigits = 0;

            // The text-read-only state shows as empty text.
            if (TypeOfTextNumber == TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly) return "";


            // NaN shows "na" with no unit.
            if (double.IsNaN(xValue)) return "na";
            else if (xValue > MyDoubleInfinityLimit)
            {
                // These four marker texts stand alone; any other infinity text is followed by the
                // unit, e.g. "+∞ V".
                if (PositiveInfinityValue == "No-Time" || PositiveInfinityValue == "No-Trip" || PositiveInfinityValue == "n/a" || PositiveInfinityValue == "na")
                    return PositiveInfinityValue;
                else
                    return PositiveInfinityValue + " " + unit;
            }
            else if (xValue < -MyDoubleInfinityLimit) return NegativeInfinityValue + " " + unit;
            else
            {
                //  value is shown with correct accuracy
                if (RoundNew(xValue, accuracy) != 0)
                {
                    // The value is first rounded to the accuracy, and the zero test above uses the
                    // same rounding, so a tiny value can fall into the zero branch.
                    xValue = RoundNew(xValue, accuracy);


                    // Engineering prefixes apply when significant digits are set, no manual
                    // multiplier is shown, and the content is det_Ft or a CustomRio content bound
                    // to a text box.
                    if (engineeringFactor !=0 && !showManualMultiplier
                        && (Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.CustomRio || IsBindedToTextBox))
                    {
                        //  calculate the power of engineering unit
                        double xlog = Math.Log10(Math.Abs(xValue));
                        // Example 12346: log10 ≈ 4.09, exp1 = 1 and exp2 = 1 (prefix k); for
                        // 0.0316, log10 ≈ -1.5, the double modulo turns -1.5 into exp1 = 1 and
                        // exp2 = -1 (prefix m).
                        exp1 = (int)Math.Floor((((xlog) % 3) + 3) % 3);
                        exp2 = (int)Math.Floor(xlog / 3);
                        // Prefixes stop at p and T: smaller values keep p with fewer digits above
                        // it, larger ones keep T.
                        if (exp2 < -4) { exp1 += (exp2 + 4) * 3; exp2 = -4; }
                        if (exp2 > 4) { exp2 = 4; exp1 = 3; }

                        //  correct the number of digits possed by the accuracy command
                        xValue = xValue / (Math.Pow(10, 3 * exp2));
                        // Rounds to engineeringFactor significant digits in prefix units: with
                        // factor 4, 12346 becomes 12.346 rounded to 2 decimals, 12.35, then 12350.
                        xValue = RoundNew(xValue, engineeringFactor - 1 - exp1);
                        xValue = xValue * (Math.Pow(10, 3 * exp2));


                        // A second pass is needed because rounding can cross a decade: 999.96 with
                        // factor 4 becomes 1000.0, and the recomputed exponents give exp1 = 0,
                        // exp2 = 1, so the text is "1.000 k".
                        double xlog2 = Math.Log10(Math.Abs(xValue));
                        exp1 = (int)Math.Floor((((xlog2) % 3) + 3) % 3);
                        exp2 = (int)Math.Floor(xlog2 / 3);
                        if (exp2 < -4) { exp1 += (exp2 + 4) * 3; exp2 = -4; }
                        if (exp2 > 4) { exp2 = 4; exp1 = 3; }

                        xValue = xValue / (Math.Pow(10, 3 * exp2));
                        xValue = RoundNew(xValue, engineeringFactor - 1 - exp1);

                        // the number of displayed digits after comma  
                        xValue = RoundNew(xValue, accuracy - (int)ManualMultiplier);
                        
                        // Decimals shown equal the significant digits minus the integer digits
                        // above the prefix unit: 12.35 k with factor 4 gets 2.
                        numberOfAfterDigits = engineeringFactor - exp1 - 1;
                        //  correct the prefix of engineering unit
                        switch (exp2)
                        {
                            // Each step of exp2 is a factor of 1000, from p (10^-12) up to T
                            // (10^12).
                            case -4: unitPrefix = "p"; break;
                            case -3: unitPrefix = "n"; break;
                            case -2: unitPrefix = "µ"; break;
                            case -1: unitPrefix = "m"; break;
                            case 0: unitPrefix = ""; break;
                            case 1: unitPrefix = "k"; break;
                            case 2: unitPrefix = "M"; break;
                            case 3: unitPrefix = "G"; break;
                            case 4: unitPrefix = "T"; break;
                        }
                    }
                    else
                    {
                        // Without engineering formatting the accuracy alone sets the decimals, and
                        // the prefix is the manual multiplier's description if shown.
                        numberOfAfterDigits = accuracy;
                        unitPrefix = (showManualMultiplier ? ManualMultiplier.GetDescription() : "");
                    }
                }
                else
                {
                    // if value is zero but because of wishes not to be basically zero
                    if (engineeringFactor !=0 && !showManualMultiplier && Type_Det_Rio_Custom != Type_Det_Rio_Custom_s.CustomRio)
                    {
                        // A value that rounds to zero still gets engineeringFactor - 1 decimals,
                        // so zero with factor 4 shows as "0.000".
                        numberOfAfterDigits = (engineeringFactor - 1);
                        unitPrefix = "";
                    }
                    else
                    {
                        // Without the engineering branch, zero uses the significant-digit count
                        // when set, otherwise the accuracy.
                        if (engineeringFactor !=0)
                            numberOfAfterDigits = (engineeringFactor - 1);
                        else
                            numberOfAfterDigits = accuracy;
                        unitPrefix = (showManualMultiplier ? ManualMultiplier.GetDescription() : "");
                    }
                }

                //  correct the format of the string
                if (forReport && xValue == 0)
                    format = "0";
                else
                    format = "{0:F" + (numberOfAfterDigits >= 0 ? numberOfAfterDigits : 2) + "}";

                // Returns the number scaled back out of the prefix unit (12.35 with exp2 1 gives
                // 12350), in current-culture default format without unit.
                if (onlyReturnValue)
                    return (xValue * (Math.Pow(10, 3 * exp2))).ToString();
                else
                    return (this.TextValueRelation == TextValueRelations.TextBeforeValue && !String.IsNullOrEmpty(this.CustomText) && ShowCustomText ? this.CustomText + " " : "") + string.Format(format, xValue) + (forEdit ? unitPrefix + " " : (forReport ? "" : " ") + unitPrefix) + unit;
            }
        }

        /// <summary>
        ///  The new round function which is not strange; Test passed
        /// </summary>
        /// <param name="InputDigit"></param>
        /// <param name="NumberOfMommayyez"> a double whose round is going to be calculated</param>
        /// <returns> Defines the number of decimals desired</returns>
        public double RoundNew(double InputDigit, int NumberOfMommayyez)
        {
            // Rounds to a number of decimals, or to tens, hundreds and so on when the count is
            // negative.
            double OutputDigit = 0;
            // Positive counts are capped at 15, the most Math.Round accepts.
            if (NumberOfMommayyez >= 0)
                OutputDigit = Math.Round(InputDigit, NumberOfMommayyez <= 15 ? NumberOfMommayyez : 15);//Math.Round() allow the maximum number of decimals =15
            else
                OutputDigit = Math.Round((Math.Round(InputDigit / Math.Pow(10, Math.Abs(NumberOfMommayyez)), 0)) * Math.Pow(10, Math.Abs(NumberOfMommayyez)), 0);
            return OutputDigit;
        }

        /// <summary>
        /// Tries to parse xText
        /// If unit of this content is empty it remove last characters after space or "тЂ"
        /// If unit is not empty it check last characters equal to it.
        /// After remove unit it make remaining string Match with regular expression
        /// if matched return group1 that is double and return group 2 by add following text "constant unit"/m or "constant unit: in NOD are same and we consider "/m" like ":m"
        /// then merge it to g=ConversionFactors,
        /// 
        /// note that 617 in some case like "617e-9 m" I add check that remaining text is "" that not support "617e-9 m"
        /// i change regular expression by remove end space compare and change
        /// old authentic value:   string t = "617 e-9 m"; Match m = re.Match(t); if (m.Success) Valuex = double.Parse(m.Groups[1].Value); moheme: result = 617  m means multiplier
        /// new value : result = 0.000,000,617  m means multiplier
        /// </summary>
        /// <param name="xText"></param>
        /// <returns></returns>
        public bool TryParse(string xText)
        {
            // Parses typed text into this content and returns false when the text cannot be used
            // or the resulting value breaks a limit.
            double Valuex = 0;
            // Marks the next ValueChanged, raised by the Value or SText setter below, as a
            // user-interface change.
            changedByUi = true;
            //if empty description add unit so next will calculate normaly
            if (this.TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsNumber || this.TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
            {
                // For empty-able numbers, blank text or text that is only the unit (e.g. "  V"
                // with unit "V") empties the content.
                if (xText.Trim() == "" || (xText.Length >= this.Unit.Length && xText.Substring(xText.Length - this.Unit.Length, this.Unit.Length) == this.Unit && xText.Substring(0, xText.Length - this.Unit.Length).Trim() == ""))
                {
                    // Assigning 0 passes through SetValue, which briefly switches to the filled
                    // state, so the next line is needed to return to empty.
                    this.Value = 0;
                    this.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                    xText = "";
                    return true;
                }
                // Any other text fills the content, and the unit is appended when missing so the
                // unit stripping below works as for other numbers.
                this.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
                //pay attention that NumberWithEmptyandNowIsNumber need Unit but NumberWithoutEmptyandNowIsTextAndReadOnly don't need
                if (xText.Length - this.Unit.Length < 0 || xText.Substring(xText.Length - this.Unit.Length, this.Unit.Length) != this.Unit)
                    xText = xText + " " + this.Unit;
            }

            if (this.TypeOfTextNumber != TypeOfTextNumbers.Text && this.TypeOfTextNumber != TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
            {
                // Leading and trailing spaces would break both the keyword comparisons and the
                // unit test.
                xText = xText.Trim();

                // Infinity keywords are compared case-insensitively with the unit appended, e.g.
                // "inf V" or "+∞ V", and store ±1e16, beyond MyDoubleInfinityLimit, so the value
                // is shown as infinity text again.
                if (String.Compare(xText, ("oo " + this.Unit).Trim(), true) == 0 || String.Compare(xText, ("inf " + this.Unit).Trim(), true) == 0 || String.Compare(xText, ("∞ " + this.Unit).Trim(), true) == 0 || String.Compare(xText, ("+oo " + this.Unit).Trim(), true) == 0 || String.Compare(xText, ("+inf " + this.Unit).Trim(), true) == 0 || String.Compare(xText, ("+∞ " + this.Unit).Trim(), true) == 0 || String.Compare(xText, (this.PositiveInfinityValue + " " + this.Unit).Trim(), true) == 0)
                    this.Value = 10000000000000000.0;
                else if (String.Compare(xText, ("-oo " + this.Unit).Trim(), true) == 0 || String.Compare(xText, ("-inf " + this.Unit).Trim(), true) == 0 || String.Compare(xText, ("-∞ " + this.Unit).Trim(), true) == 0 || String.Compare(xText, (this.NegativeInfinityValue + " " + this.Unit).Trim(), true) == 0)
                    this.Value = -10000000000000000.0;
                else
                {

                    //  if last characters are equal to unit delete that
                    if (xText.Substring(Math.Max(0, xText.Length - this.UnitLength), Math.Min(this.UnitLength, xText.Length)) != this.Unit && this.UnitLength != 0)
                        xText += this.Unit;//add Unit otherwise Match will not Correct 12 -> 12
                    // The unit is appended if missing and then cut off: with unit "V", "10 kV"
                    // leaves "10 k" and plain "10" becomes "10V" and then "10".
                    string t = xText.Substring(0, xText.Length - this.UnitLength);

                    Match m = re.Match(t);

                    try
                    {
                        //  If they type like value multipler(ex: 10 n)
                        if (m.Success)
                            Valuex = Convert.ToDouble(m.Groups["value"].Value);

                        else
                        {



                            //if culture!="de-DE"  so tt inputs XXX,XXX means without","
                            Match tempMatch = re.Match(t.Replace(',', '.'));
                            // Retry with commas turned into dots, so "1,5" parses as 1.5 when the
                            // culture expects dots.
                            if (tempMatch.Success)
                            {
                                m = tempMatch;
                                Valuex = Convert.ToDouble(tempMatch.Groups["value"].Value);
                            }

                            else
                            {
                                //else try to evaluate like 13/12
                                string declarations = "";
                                // Colon-separated input becomes statements: "x1=2:x1*3" gives the
                                // declarations "x1=2" and the final formula "x1*3".
                                if (t.Contains(":"))
                                {
                                    declarations = t.Replace(":", "\r\n");
                                    declarations = declarations.Substring(0, declarations.LastIndexOf("\r\n")) + "\r\n";
                                    t = t.Substring(t.LastIndexOf(":") + 1);
                                }

                                // The last segment becomes the formula whose result Evaluate
                                // returns.
                                Valuex = Evaluate(declarations + "Dim Formula=( ( " + t + " ) )\n\nreturn Formula");
                            }
                        }


                        //  multiplier preventes of the value
                        //  the number has been entered without considering multipliers involved with engineering unit on RIO side) so we should divided it
                        if (Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft && !BlockMultiplier)
                            Valuex = Valuex / this.Multiplier;

                        //  multiplies the entered value with the relevant factors
                        Valuex = Valuex * Constants.ConversionFactors[m.Groups["multiplier"].Value];

                        //  if the entered value is correct
                        this.HaveError = false;
                        // The error is cleared before the assignment so the range check in the
                        // Value setter alone decides what is returned.
                        this.ErrorMessage = "";
                        this.Value = Valuex;
                    }
                    catch
                    {
                        // Any failure of parsing, factor lookup or formula compilation ends up
                        // here and leaves the stored value unchanged.
                        this.HaveError = true;
                        this.ErrorMessage = "Please enter correct number or equation";
                    }
                }
                // Also false when the parsed value is outside Min..Max, since CheckRange set
                // HaveError during the assignment.
                return !this.HaveError;
            }
            else if (this.TypeOfTextNumber != TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
            {
                // Text is stored even when it fails the filter, so the user's input is kept
                // together with the error.
                this.SText = xText;
                // A non-empty Filter is a regular expression the text must match somewhere.
                if (this.Filter != String.Empty)
                {
                    // filter mode
                    System.Text.RegularExpressions.Regex Input = new System.Text.RegularExpressions.Regex(this.Filter);
                    this.HaveError = (!Input.IsMatch(xText));
                    if (this.HaveError) this.ErrorMessage = "Format is not valid.";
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
        /// supported from c# 4.0
        /// </summary>
        /// <param name="RequestFunction"></param>
        /// <returns></returns>
        public Double Evaluate(String RequestFunction)
        {
            // only formulas made of numbers, operators and the known names may be compiled
            if (RequestFunction != null && !IsSafeFormula(RequestFunction))
                throw new System.NotFiniteNumberException();

            // Builds a Visual Basic class around the request so it can be compiled at run time.
            string Usepackage = "Imports System\r\n" +
                           "Imports System.Collections.Generic\r\n" +
                           "Imports Microsoft.VisualBasic.Interaction\r\n" +
                           "Imports Microsoft.VisualBasic.Information\r\n" +
                           "Imports Microsoft.VisualBasic.Strings\r\n" +
                           "Imports Microsoft.VisualBasic\r\n";

            // compier parameter
            MySystem.CodeDom.Compiler.CompilerParameters Compilerparams = new MySystem.CodeDom.Compiler.CompilerParameters();
            // new code run time
            Compilerparams.GenerateInMemory = true;

            // Defines PI, ENABLE, DISABLE and INF plus lowercase wrappers for common Math
            // functions, and declares x1 to x30 as Double for use in formulas; the request becomes
            // the body of EvaluateIt.
            String source = Usepackage +
                                "Namespace dValuate\r\n" +
                                 "Class EvalRunTime\r\n" +
                                      "const PI=3.14159\r\n" +
                                      "const DISABLE=false\r\n" +
                                      "const ENABLE=true\r\n" +
                                      "const INF=double.PositiveInfinity\r\n" +
                                        "function MAX(a as double, b as double)\r\n" +
                                            "return Math.MAX(a,b)\r\n" +
                                        "end function\r\n" +
                                        "function MIN(a as double, b as double)\r\n" +
                                            "return Math.MIN(a,b)\r\n" +
                                        "end function\r\n" +
                                        "function floor(a as double)\r\n" +
                                            "return Math.floor(a)\r\n" +
                                        "end function\r\n" +
                                        "function abs(a as double)\r\n" +
                                            "return Math.Abs(a)\r\n" +
                                        "end function\r\n" +
                                       "function cos(a as double)\r\n" +
                                            "return Math.Cos(a)\r\n" +
                                        "end function\r\n" +
                                        "function sin(a as double)\r\n" +
                                            "return Math.Sin(a)\r\n" +
                                        "end function\r\n" +
                                        "function asin(a as double)\r\n" +
                                            "return Math.Asin(a)\r\n" +
                                        "end function\r\n" +
                                        "function acos(a as double)\r\n" +
                                            "return Math.Acos(a)\r\n" +
                                        "end function\r\n" +
                                        "function tan(a as double)\r\n" +
                                            "return Math.Tan(a)\r\n" +
                                        "end function\r\n" +
                                        "function atan(a as double)\r\n" +
                                            "return Math.Atan(a)\r\n" +
                                        "end function\r\n" +
                                        "function atan2(a as double, b as double)\r\n" +
                                            "return Math.Atan2(a,b)\r\n" +
                                        "end function\r\n" +
                                        "function sqrt(a as double)\r\n" +
                                            "return Math.Sqrt(a)\r\n" +
                                        "end function\r\n" +
                                        "function log(a as double)\r\n" +
                                            "return Math.Log(a)\r\n" +
                                        "end function\r\n" +
                                        "function log(a as double, b as double)\r\n" +
                                            "return Math.Log(a,b)\r\n" +
                                        "end function\r\n" +
                                        "function round(a as double, b as integer)\r\n" +
                                            "return Math.Round(a,b)\r\n" +
                                        "end function\r\n" +
                                        "function round(a as double)\r\n" +
                                            "return Math.Round(a,0)\r\n" +
                                        "end function\r\n" +
                                        "function exp(a as double)\r\n" +
                                            "return Math.Exp(a)\r\n" +
                                        "end function\r\n" +
                                               "Public Function EvaluateIt() As Object \r\n" +
                                        "Dim x1, x2, x3, x4, x5, x6, x7, x8, x9, x10, x11, x12, x13, x14, x15, x16, x17, x18, x19, x20, x21, x22, x23, x24, x25, x26, x27, x28, x29, x30 As Double\r\n" +
                                        RequestFunction +
                                        "\r\n" +
                                        "End Function\r\n" +
                                    "End Class\r\n" +
                                "End Namespace";

            // Compiles into memory; any warning or error turns into NotFiniteNumberException,
            // which TryParse reports as invalid input.
            var provider = new Microsoft.VisualBasic.VBCodeProvider();
            MySystem.CodeDom.Compiler.CompilerResults cr = provider.CompileAssemblyFromSource(Compilerparams, source);
            if (cr.Errors.HasWarnings || cr.Errors.HasErrors)
                throw new System.NotFiniteNumberException();

            // Creates the compiled class and converts its result through text into a double using
            // the current culture.
            object o = cr.CompiledAssembly.CreateInstance("dValuate.EvalRunTime");
            return double.Parse(o.GetType().GetMethod("EvaluateIt").Invoke(o, null).ToString());
        }

        /// <summary>
        /// Only letters, digits, underscore, whitespace and the characters . , + - * / \ ^ ( ) =
        /// &lt; &gt; may appear; colons must therefore be turned into line breaks before this
        /// check.
        /// </summary>
        static Regex formulaAllowedCharacters = new Regex(@"^[\w\s\.,\+\-\*/\\\^\(\)=<>]*$");
        /// <summary>
        /// Finds every name that starts with a letter or underscore; digits inside numbers such as
        /// "1e3" are not matched because no word boundary precedes the "e".
        /// </summary>
        static Regex formulaIdentifier = new Regex(@"\b[^\W\d]\w*");
        /// <summary>
        /// Allows variables x followed by one or two digits, in either case.
        /// </summary>
        static Regex formulaVariable = new Regex(@"^x\d{1,2}$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Keywords and helper names allowed in formulas, compared without regard to case.
        /// </summary>
        static HashSet<string> formulaAllowedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Dim", "As", "Double", "Integer", "return", "Formula", "PI", "DISABLE", "ENABLE", "INF",
            "MAX", "MIN", "floor", "abs", "cos", "sin", "asin", "acos", "tan", "atan", "atan2", "sqrt", "log", "round", "exp",
            "Mod", "And", "Or", "Not", "Xor", "True", "False"
        };

        /// <summary>
        /// Passes a formula only when all characters are allowed and every name is in the list or
        /// matches the variable pattern.
        /// </summary>
        static bool IsSafeFormula(string formula)
        {
            if (!formulaAllowedCharacters.IsMatch(formula))
                return false;
            foreach (Match identifier in formulaIdentifier.Matches(formula))
                if (!formulaAllowedNames.Contains(identifier.Value) && !formulaVariable.IsMatch(identifier.Value))
                    return false;
            return true;
        }

        /// <summary>
        /// Copies only the state of another content, through the property, so a real change raises
        /// ValueChanged.
        /// </summary>
        public void Change_NumberWithEmpty(Content c)
        {
            if (TypeOfTextNumber == TypeOfTextNumbers.NumberWithoutEmpty || TypeOfTextNumber == TypeOfTextNumbers.Text)
                this.ThrowError();
            this.TypeOfTextNumber = c.TypeOfTextNumber;
        }
        /// <summary>
        /// True only for the empty state of an empty-able number.
        /// </summary>
        public bool CheckNumberIsEmpty()
        {
            if (TypeOfTextNumber == TypeOfTextNumbers.NumberWithoutEmpty || TypeOfTextNumber == TypeOfTextNumbers.Text)
                this.ThrowError();
            return (TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty);
        }
        /// <summary>
        /// True for every numeric state except an empty one.
        /// </summary>
        public bool CheckIsNumber()
        {
            return (TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsNumber || TypeOfTextNumber == TypeOfTextNumbers.NumberWithoutEmpty
                || TypeOfTextNumber == TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly);
        }
        public bool CheckIsText()
        {
            return TypeOfTextNumber == TypeOfTextNumbers.Text;
        }

        /// <summary>
        /// Reference-based hash, consistent with the reference equality of Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();

        }


        #endregion

        #region Clone
        /// <summary>
        /// Clone This Content
        /// </summary>
        /// <returns>Cloned Content</returns>
        public Content Clone()
        {
            // Uses the copy constructor, so the link data is cloned and the lists are new.
            return new Content(this);
        }
        #endregion

        #region Copy
        /// <summary>
        /// Copies Values according to <c>other</c> into this Content
        /// </summary>
        /// <param name="other"></param>
        public void Copy(Content other)
        {

            //Important:Do not remove following lines
            Type_Det_Rio_Custom = other.Type_Det_Rio_Custom;
            // Mode is copied first so the private CustomRIO_* setters accept the values.
            CustomRIO_Unit = other.CustomRIO_Unit;
            CustomRIO_Accuracy = other.CustomRIO_Accuracy;
            CustomRIO_EngineeringFactor = other.CustomRIO_EngineeringFactor;
            Lable = other.Lable;
            IsRate = other.IsRate;
            // Copies into the existing link object instead of replacing it.
            LinkToXrioData.Copy(other.LinkToXrioData);
            this.DefaultBackColor = other.DefaultBackColor;
            this.DefaultSelectionBackColor = other.DefaultSelectionBackColor;
            this.DefaultForeColor = other.DefaultForeColor;
            this.DefaultSelectionForeColor = other.DefaultSelectionForeColor;

            this.LinkColor = other.LinkColor;
            this.BrokenColor = other.BrokenColor;
            this.ReadOnlyColor = other.ReadOnlyColor;


            // Written to the field so no state event fires and no transition check runs.
            typeOfTextNumber = other.TypeOfTextNumber;
            CanLinkToXRIO = other.CanLinkToXRIO;
            if (TypeOfTextNumber != TypeOfTextNumbers.Text)
            {
                this.FormatType = other.FormatType;
                // Limits go straight to the fields with one CheckRange, then the value goes
                // through the setter, which checks the range again.
                maximum = other.Max;
                minimum = other.Min;
                CheckRange();
                if (TypeOfTextNumber != TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty && TypeOfTextNumber != TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly)
                    Value = other.Value;  //Important:since value is inside min..max
                else if (TypeOfTextNumber != TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
                    this._Value = 0;  //Important:since value is inside min..max
                else
                    this._Value = other.Value;
            }
            else
            {
                this.SText = other.SText;
            }



            this.ManualMultiplier = other.ManualMultiplier;

            this.ErrorMessage = other.ErrorMessage;
            this.HaveError = other.HaveError;
            this.ShowError = other.ShowError;

            if (other.Tag == null)
                Tag = null;
            else
                this.Tag = other.Tag.ToString();

            if (other.MenuItemNames == null)
                MenuItemNames = null;
            else
            {
                // The existing list is refilled, so references to it held elsewhere see the new
                // names.
                MenuItemNames.Clear();
                for (int i = 0; i < other.MenuItemNames.Count; i++)
                    MenuItemNames.Add(other.MenuItemNames[i]);
            }

            ToolTipText = other.ToolTipText;
            this.CustomText = other.CustomText;
            TextValueRelation = other.TextValueRelation;

            // Last, so ReadOnlyChanged handlers see the fully copied content.
            this.ReadOnly = other.ReadOnly;
        }
        #endregion
        #region GetFormatTypeByStringUnit
        /// <summary>
        /// Gets ContentArray.FormatType by comparing UnitString with the Engineering Unit strings in this Content 
        /// </summary>
        /// <param name="unit">UnitString to insert</param>
        /// <returns>appropriate ContentArray.FormatType</returns>
        public FormatTypes GetFormatTypeByStringUnit(string unit)
        {

            // Searches every table row for a matching absolute or relative unit and sets
            // FormatType to the first match; with "V" as absolute unit of row 2, the result is the
            // FormatType with value 2.
            for (int i = 0; i < EnumExtentions.Count(typeof(FormatTypes)); i++)
            {
                if (unit == (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).AbsoluteUnit || unit == (GlobalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).RelativeUnit)
                {
                    this.FormatType = (FormatTypes)i;
                    return this.FormatType;
                }
            }

            // No match shows an error box and returns NoUnit_Double without changing FormatType.
            MySystem.Windows.Forms.MessageBox.Show("Unknown Format Type!", "Error", MySystem.Windows.Forms.MessageBoxButtons.OK, MySystem.Windows.Forms.MessageBoxIcon.Error);
            return FormatTypes.NoUnit_Double;
        }
        #endregion
        #region IsReadyToRead

        /// <summary>
        /// Text contents and CustomRio contents are ready; a det_Ft content needs GlobalSetting for
        /// its table lookups.
        /// </summary>
        public bool IsReadyToRead()
        {
            if (TypeOfTextNumber == TypeOfTextNumbers.Text) return true;
            if (Type_Det_Rio_Custom == Type_Det_Rio_Custom_s.det_Ft && GlobalSetting == null) return false;
            return true;
        }

        #endregion
        #region Link
        #region UpdateValueByLink

        /// <summary>
        /// Pulls the value from the linked parameter block and updates the link flags; an empty
        /// path unlinks.
        /// </summary>
        public void UpdateValueByLink()
        {
            if (this.Path != "")
            {
                ParameterBlock pb = this.XRioData.XRio.GetBlockByPath(this.Path) as ParameterBlock;
                // When the path is not found, a path containing "/CBCONFIGURATION/" is retried
                // with "/CBCONFIGURATION1/", and the new path is kept if that block exists.
                if (pb == null && Path.Contains(@"/CBCONFIGURATION/"))
                {
                    var newPath = Path.Replace(@"/CBCONFIGURATION/", @"/CBCONFIGURATION1/");

                    pb = this.XRioData.XRio.GetBlockByPath(newPath) as ParameterBlock;
                    if (pb != null)
                        Path = newPath;
                }
                if (pb != null)
                {
                    // Goes through the Value setter, so the range check and ValueChanged apply; a
                    // source value 5 with factor 2 and offset 1 gives 11.
                    this.Value = ((pb.Data.ValueContent.Value) * this.Factor) + this.Offset;
                    this.IsLinkedToXRIO = true;
                    this.IsLinkBroken = false;
                }
                else
                {
                    // A missing block marks the link broken and keeps the current value.
                    this.IsLinkedToXRIO = true;
                    this.IsLinkBroken = true;
                }
            }
            else
            {
                // No path means no link, whatever the flags held before.
                this.IsLinkedToXRIO = false;
                this.IsLinkBroken = false;
            }
        }
        #endregion
        #region LinkToXrio

        /// <summary>
        /// Links this Content to a value in an XRio data structure
        /// </summary>
        /// <param name="path"></param>
        /// <param name="factor"></param>
        /// <param name="offset"></param>
        public void LinkToXrio(string path = "", double factor = 1.0, double offset = 0.0)
        {
            // Sets path, factor and offset and then reads the value at once; the default empty
            // path removes the link.
            this.Path = path;
            this.Factor = factor;
            this.Offset = offset;
            this.UpdateValueByLink();
        }

        /// <summary>
        /// Links this Content to a value in an XRio data structure
        /// </summary>

        public void LinkToXrio(Content other)
        {
            // Takes another content's link settings and reads the value through them.
            this.LinkToXrioData.Copy(other.LinkToXrioData);
            this.UpdateValueByLink();
        }


        /// <summary>
        /// Links this Content to a value in an XRio data structure
        /// </summary>
        public void LinkToXrio()
        {
            // Re-reads the value through the current link settings.
            this.UpdateValueByLink();
        }
        #endregion
        #region RemoveLink

        /// <summary>
        /// Removes new XRio link
        /// </summary>
        public void RemoveLink()
        {
            // Resets the link to neutral factor 1 and offset 0; the last linked value stays as it
            // is.
            this.Path = "";
            this.Factor = 1.0;
            this.Offset = 0.0;
            this.IsLinkedToXRIO = false;
            this.IsLinkBroken = false;
        }
        #endregion
        #endregion
        #region SetCustom_Unit_EngineeringFactor_Accuracy
        /// <summary>
        /// null and -999 mean "keep current"; -1 is passed on and makes the getters use the default
        /// table.
        /// </summary>
        public void SetCustom_Unit_EngineeringFactor_Accuracy(string customrio_Unit = null, int customrio_EngineeringFactor = -999, int customrio_Accuracy = -999)
        {
            CustomRIO_Unit = customrio_Unit != null ? customrio_Unit : CustomRIO_Unit;
            CustomRIO_EngineeringFactor = customrio_EngineeringFactor != -999 ? customrio_EngineeringFactor : CustomRIO_EngineeringFactor;
            CustomRIO_Accuracy = customrio_Accuracy != -999 ? customrio_Accuracy : CustomRIO_Accuracy;
        }
        #endregion

        /// <summary>
        /// Unlike the FormatType setter, this raises ValueChanged so displays pick up the new unit
        /// and accuracy.
        /// </summary>
        public void ChangeFormatType(FormatTypes formatType)
        {
            this.FormatType = formatType;
            OnValueChanged();
        }
        #region Load and Save

        #region ISerializable Members
        protected Content(SerializationInfo info, StreamingContext context)
        {
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {

        }
        #endregion

        /// <summary>
        /// Disposes
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Lists are cleared and released and the link data disposed; link-related
                // properties cannot be used afterwards because LinkToXrioData is null.
                MyIsDisposing = true;
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                MenuItemNames?.Clear();
                MenuItemNames = null;
                LinkToXrioData?.Dispose();
                LinkToXrioData = null;
                GlobalSetting = null;
                XRioData = null;

            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Orders contents of the same state by text or by value; contents of different states
        /// compare as -1 in either direction.
        /// </summary>
        public int CompareTo(object obj)
        {

            if (this.typeOfTextNumber == ((obj as Content).typeOfTextNumber))
            {
                if (this.typeOfTextNumber == TypeOfTextNumbers.Text)
                {
                    // Text is compared with String.Compare, which uses the current culture.
                    return String.Compare(this.stext, ((obj as Content).stext));
                }
                else
                {
                    if (this._Value > (obj as Content).Value)
                        return 1;
                    if (this._Value < (obj as Content).Value)
                        return -1;
                    return 0;
                }
            }

            return -1;

        }

        /// <summary>
        /// Saves the Content as XML element
        /// </summary>
        /// <returns>XML element</returns>
        public XElement GetXml(bool forReport = false)
        {
            // Writes a Content element: text as an SText child, numbers as one C child holding
            // "value,link info"; an empty number produces an element with no child.
            XElement element = new XElement(XName.Get("Content"));
                //if value is string
                if (this.CheckIsText())
                    element.Add(new XElement(XName.Get("SText"), this.SText));
                else
                //if value is numeric(include custom value)
                if (this.CheckIsNumber())
                {
                    // Infinities are written as INF and -INF, and negative zero is normalised to
                    // "0". Value.ToString uses the invariant culture.
                    string value = Value == double.PositiveInfinity ? "INF" : Value == double.NegativeInfinity ? "-INF" : Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // Negative zero is written as "0".
                    if (value == "-0")
                        value = "0";
                    string otherInfo = "";
                    // Link info is a flag (1 broken, 2 linked, 3 both) followed by path, factor
                    // and offset: a linked value 12.5 with path "/A/B", factor 2 and offset 0
                    // gives "12.5,2,/A/B,2,0"; unlinked values end with a bare comma.
                    if (IsLinkedToXRIO || IsLinkBroken)
                        otherInfo = (IsLinkBroken == true ? 1 : 0) + (IsLinkedToXRIO == true ? 2 : 0) + "," + this.Path + "," + Factor.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + Offset.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    element.Add(new XElement(XName.Get("C"), value + "," + otherInfo));
                }
            return element;
        }
        /// <summary>
        /// Loads the Content from XML element
        /// </summary>
        /// <param name="xElement">the XML element</param>

        public void LoadXml(XElement xElement)
        {
            // Reads an element written by GetXml or the older per-field form; problems are
            // collected in ErrorWarnings instead of being thrown.
            var className = "Content";

            try
            {
                {
                    if (xElement.Name == className)
                    {
                        // Before reading, filled states move to their no-value states, so a
                        // content with no value element stays without value, while any value read
                        // below moves back through SetValue.
                        if (TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsNumber)
                            TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;

                        if (TypeOfTextNumber == TypeOfTextNumbers.NumberWithoutEmpty)
                            TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
                        // Walks the direct children in order; the explicit casts expect element
                        // children only.
                        for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                        {
                            switch (item.Name.LocalName)
                            {
                                // These names are known but ignored.
                                case "InputType":
                                    break;
                                case "ShowMultiPlyerIfBindedToTextBox":
                                    break;
                                case "Editable":
                                    ReadOnly = bool.Parse(item.Value);
                                    break;

                                case "IsLinkBroken":
                                    LinkToXrioData.IsLinkBroken = bool.Parse(item.Value);
                                    break;
                                case "IsLinkedToXRIO":
                                    LinkToXrioData.IsLinked = bool.Parse(item.Value);
                                    break;
                                // Max and Min accept INF and -INF; other text is parsed with the
                                // current culture, unlike the C element.
                                case "Max":
                                    if (CheckIsText() == false)
                                        Max = (item.Value == "INF" ? double.PositiveInfinity : (item.Value == "-INF" ? double.NegativeInfinity : double.Parse(item.Value)));
                                    break;
                                case "Min":
                                    if (CheckIsText() == false)
                                        Min = (item.Value == "INF" ? double.PositiveInfinity : (item.Value == "-INF" ? double.NegativeInfinity : double.Parse(item.Value)));
                                    break;
                                case "NegativeInfinityValue":
                                    NegativeInfinityValue = item.Value;
                                    break;
                                case "PositiveInfinityValue":
                                    PositiveInfinityValue = item.Value;
                                    break;
                                case "Value":
                                    if (CheckIsText() == false)
                                    {
                                        Value = (item.Value == "INF" ? double.PositiveInfinity : (item.Value == "-INF" ? double.NegativeInfinity : double.Parse(item.Value)));
                                        if (CheckNumberIsEmpty() && this.SText == "e") TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                                    }
                                    break;
                                case "SText":
                                    stext = item.Value;
                                    break;
                                case "C":
                                    if (CheckIsText()) break;
                                    // The C element carries the value in field 0, the link flag in
                                    // field 1 and optionally path, factor and offset in fields 2
                                    // to 4.
                                    string[] values = item.Value.Split(',');
                                    string temp = (values[0]);
                                    temp = temp.Replace("Infinity", "INF");
                                    temp = temp.Replace("/", ".");
                                    // "Infinity" is read as INF and "/" as decimal point; the
                                    // remaining text is parsed with the invariant culture.
                                    Value = temp == "INF" || temp == "ناعدد" ? double.PositiveInfinity : (temp == "-INF" ? double.NegativeInfinity : double.Parse(temp, System.Globalization.CultureInfo.InvariantCulture));
                                    // Flag 1 or 3 means broken and 2 or 3 linked, matching what
                                    // GetXml writes; an empty flag gives neither.
                                    LinkToXrioData.IsLinkBroken = (values[1] == "1" || values[1] == "3");
                                    LinkToXrioData.IsLinked = (values[1] == "2" || values[1] == "3");
                                    // With no link at all the path is cleared, which keeps
                                    // UpdateValueByLink from re-linking.
                                    if (!LinkToXrioData.IsLinkBroken && !LinkToXrioData.IsLinked)
                                        this.Path = "";
                                    // Only linked values carry the extra fields.
                                    if (values.Count() > 2)
                                    {
                                        LinkToXrioData.Path = values[2];
                                        LinkToXrioData.Factor = double.Parse(values[3].Replace("/", "."), System.Globalization.CultureInfo.InvariantCulture);
                                        LinkToXrioData.Offset = double.Parse(values[4].Replace("/", "."), System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    break;


                                // Unknown children are reported as warnings and skipped.
                                default:
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", className, item.Name.LocalName, Utilities.GetPath(item), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else ErrorWarnings.Add(new ErrorWarning("Invalid element", className, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception ex)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", className, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Accepts a Content element itself, a wrapper whose first child is one, or a bare element
        /// holding the value as text.
        /// </summary>
        public void LoadXmlParse(XElement xElement)
        {
            var className = "Content";
            if (xElement.Name == className)
                this.LoadXml(xElement);

            else if (xElement.FirstNode is XElement && (xElement.FirstNode as XElement).Name == className)
                this.LoadXml(xElement.FirstNode as XElement);

            else
                if (this.CheckIsText() == false)
                this.Value = Utilities.ParseDouble(xElement, className, ErrorWarnings);
            else
                this.SText = xElement.Value;

        }

        #region Process Errors and Warnings
        /// <summary>
        /// Clear all error/warnings
        /// </summary>
        public void ClearErrors()
        {
            // Warnings collected by LoadXml and LoadXmlParse accumulate until cleared here.
            ErrorWarnings.Clear();
        }
        /// <summary>
        /// Returns copy of error/warning list
        /// </summary>
        /// <returns></returns>
        public List<ErrorWarning> GetErrors()
        {
            // A copy, so callers can change it without affecting the content.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #endregion

        #endregion

        #region Regular expressions

        /// <summary>
        /// Matches an optional sign, digits with an optional point and exponent, then an optional
        /// single multiplier letter with optional spaces; "2.5e3 k" gives value "2.5e3" and
        /// multiplier "k".
        /// </summary>
        static Regex re = new Regex(@"^(?<value>[-+]?\d*\.?\d*([eE][-+]?\d+)?)\s*(?<multiplier>[muµnpTGMKk]?)\s*$");//atton add end space

        #endregion
    }
    #endregion
}
