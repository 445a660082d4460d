/*
 * Declares the enumerations for the QuareLia namespace. Several tag their members with
 * EnumDescription strings from QuareLia.ComponentModel, which can differ from the identifier. Most
 * members take implicit values counting from zero in declaration order, so reordering or inserting
 * members changes their numbers; a few enums set values explicitly.
 */
using System;
using QuareLia.ComponentModel;

namespace QuareLia
{
    #region Enums

    /// <summary>
    /// None is first, so it has value 0 and is the default of an unassigned field.
    /// </summary>
    public enum LissajousOptimizeTypes
    {
        None,
        OptimizeAll,
        OptimizeX,
        OptimizeY,
        OptimizeAllToKneePoint
    }

    public enum MeterTestMode
    {
        [EnumDescription("(L) Load")]
        Load,
        [EnumDescription("(M) Mechanism")]
        Mechanism,
        [EnumDescription("(I) Injection")]
        Injection,
        [EnumDescription("(N) No-Load")]
        No_Load,
        [EnumDescription("(C) Creep")]
        Creep
    }

    public enum LinkAnglesType { None, Equal, Balance };

    /// <summary>
    /// The explicit values make a cast give the count itself, so (int)_4 is 4. The leading
    /// underscore is needed because an identifier cannot start with a digit.
    /// </summary>
    public enum NumberOfSignalForCalculated {
        [EnumDescription("2")]
        _2 = 2,
        [EnumDescription("4")]
        _4 = 4
    };
    /// <summary>
    /// _0, _1 and _X take values 0, 1 and 2. Positive_Edge has no EnumDescription and takes value
    /// 3.
    /// </summary>
    public enum LevelAssessmentTriggerConditions
    {
        [EnumDescription("0")]
        _0,
        [EnumDescription("1")]
        _1,
        [EnumDescription("X")]
        _X,
        Positive_Edge
    }

    /// <summary>
    /// The digits in the names are not the values. The members count from 0 to 6, so (int)_120 is
    /// 6, not 120.
    /// </summary>
    public enum MeasuringRatioPhase_ErrorColumn
    {
        _001,
        _005,
        _010,
        _020,
        _050,
        _100,
        _120
    }

    /// <summary>
    /// Members are not grouped by unit. QhExp is 3, between the Wh and varh members, while QhImp is
    /// 7 and QhBiD is 8.
    /// </summary>
    public enum MeterMeasuredQuandity
    {
        [EnumDescription("Wh exp.")]
        WhExp,
        [EnumDescription("Wh imp.")]
        WhImp,
        [EnumDescription("Wh bi-d")]
        WhBiD,
        [EnumDescription("Qh exp.")]
        QhExp,
        [EnumDescription("varh exp.")]
        VarhExp,
        [EnumDescription("varh imp.")]
        VarhImp,
        [EnumDescription("varh bi-d")]
        VarhBiD,
        [EnumDescription("Qh imp.")]
        QhImp,
        [EnumDescription("Qh bi-d")]
        QhBiD,
        [EnumDescription("VAh Q1")]
        VAhQ1,
        [EnumDescription("VAh Q2")]
        VAhQ2,
        [EnumDescription("VAh Q3")]
        VAhQ3,
        [EnumDescription("VAh Q4")]
        VAhQ4,
        [EnumDescription("VAh")]
        VAh
    };

    public enum NewRoomTypes
    {
        None,
        ByTemplate
    };

    /// <summary>
    /// result message visible type
    /// </summary>
    public enum MessageFormats
    {
        /// <summary>
        /// Show on status bar
        /// </summary>
        ShowOnStatusBar,
        /// <summary>
        /// Show Notification and hide by time
        /// </summary>
        ShowNotification_HideByTime,
        /// <summary>
        /// Show Notification and hide by Mouse Click Over it
        /// </summary>
        ShowNotification_HideByClick,
        /// <summary>
        /// Show Notification and hide by Mouse Click Over it or after time have passed
        /// </summary>
        ShowNotification_HideByTimeAndClick,
        /// <summary>
        ///  Show Notification and hide by space key
        /// </summary>
        ShowNotification_HideBySpaceKey,
        /// <summary>
        /// The members from here on have no summaries and continue the numbering, so Boom is 5 and
        /// OneTime is 12.
        /// </summary>
        Boom,
        DataProcess,
        Detailed,
        DetailedIcon,
        FormatError,
        General,
        Ok,
        OneTime
    }

    /// <summary>
    /// Notification message Type
    /// </summary>
    public enum MessageTypes
    {
        None,
        Error,
        Warning,
        Information,
        Wait
    }

    /// <summary>
    /// Level include in number : H1~H20
    /// </summary>
    public enum LevelIncludeNumber
    {
        H1,
        H2,
        H3,
        H4,
        H5,
        H6,
        H7,
        H8,
        H9,
        H10,
        H11,
        H12,
        H13,
        H14,
        H15,
        H16,
        H17,
        H18,
        H19,
        H20,
        Hidden
    }

    public enum OC_QuickTestTypes
    {
        QuickTest,
        Megger
    }

    public enum OVBI
    {
        /// <summary>
        /// Bin1 is set to 0 explicitly, so Bin8 is 7.
        /// </summary>
        [EnumDescription("Bin 1")]
        Bin1 = 0,
        [EnumDescription("Bin 2")]
        Bin2,
        [EnumDescription("Bin 3")]
        Bin3,
        [EnumDescription("Bin 4")]
        Bin4,
        [EnumDescription("Bin 5")]
        Bin5,
        [EnumDescription("Bin 6")]
        Bin6,
        [EnumDescription("Bin 7")]
        Bin7,
        [EnumDescription("Bin 8")]
        Bin8
    }

    /// <summary>
    /// Each value is a distinct power of two, so members can be combined bitwise. AB is its own
    /// bit, 8, and not A | B, which is 3.
    /// </summary>
    public enum OVPickupPhase
    {
        [EnumDescription("A")]
        A = 1,
        [EnumDescription("B")]
        B = 2,
        [EnumDescription("C")]
        C = 4,
        [EnumDescription("AB")]
        AB = 8,
        [EnumDescription("BC")]
        BC = 16,
        [EnumDescription("CA")]
        CA = 32,
        [EnumDescription("ABC")]
        ABC = 64
    }

    public enum OVStateType
    {
        [EnumDescription("Continuous Ramp")]
        ContinuousRamp,
        [EnumDescription("StepRamp")]
        StepRamp
    };

    /// <summary>
    /// ULL (phase to phase) is 0 and ULN (phase to earth) is 1.
    /// </summary>
    public enum OVTypeMeas
    {
        [EnumDescription("U-ph-ph")]
        ULL,
        [EnumDescription("U-ph-e")]
        ULN
    };

    #endregion
}
