/*
 * Names each outcome or status a test can carry, as constants numbered in declaration order.
 * Members 0 to 14 are set explicitly and carry EnumDescription text. The 63 members that follow,
 * Average through Warning3, take 15 to 77 implicitly and carry no text.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
/// <summary>
/// Not_Tested is 0, so a default value reads as not tested.
/// </summary>
public enum TestState
    {
        [EnumDescription("Not Tested")]
        Not_Tested = 0,
        [EnumDescription("Passed")]
        Passed = 1,
        /// <summary>
        /// Passed is 1 and Failed is 2. The later FailedTrip, FailedNoTrip and FailedTime are
        /// separate values, 31, 33 and 34, so a comparison with Failed alone does not match them.
        /// </summary>
        [EnumDescription("Failed")]
        Failed = 2,
        [EnumDescription("Out Of Range")]
        Out_Of_Range = 3,
        /// <summary>
        /// The S in StartSPref, TripSPref, TripSStart and BothSPref stands for the "&lt;" in the
        /// display text.
        /// </summary>
        [EnumDescription("Start<Pref.")]
        StartSPref = 4,
        [EnumDescription("No Start")]
        NoStart = 5,
        [EnumDescription("Trip<Pref.")]
        TripSPref = 6,
        [EnumDescription("Trip<Start")]
        TripSStart = 7,
        [EnumDescription("Both<Pref.")]
        BothSPref = 8,
        /// <summary>
        /// The text reads "Act in No Zone", so the name drops the word Act.
        /// </summary>
        [EnumDescription("Act in No Zone")]
        NoZone = 9,
        /// <summary>
        /// NoTripInPickup is shown as "No Pickup" and MultipleDropOut as "Multiple DropOff"; the
        /// name and the text differ.
        /// </summary>
        [EnumDescription("No Pickup")]
        NoTripInPickup = 10,
        [EnumDescription("Multiple Trip")]
        MultipleTrip = 11,
        [EnumDescription("No DropOut")]
        NoDropOut = 12,
        [EnumDescription("Multiple DropOff")]
        MultipleDropOut = 13,
        /// <summary>
        /// DuringTest, 14, is the last explicit value. Adding a member before Average would shift
        /// every value from 15 onward.
        /// </summary>
        [EnumDescription("During Test")]
        DuringTest = 14,
        Average,
        Canceled,
        DualTripsDuringFrame1,
        DualTripsDuringFrame2,
        Error,
        ErrorOccurred,
        Invalid,
        /// <summary>
        /// None is 22 here, not 0; the zero value of this type is Not_Tested.
        /// </summary>
        None,
        Running,
        Skip,
        Tested,
        TimedoutDuringFrame1,
        TimedoutDuringFrame2,
        Unknown,
        NotRanDue,
        Waiting,
        FailedTrip,
        SelectedFailure,
        FailedNoTrip,
        FailedTime,
        ForcedToTest,
        OutPickupLimit,
        OutDropoffLimit,
        NotTripWithoutIpickup,
        NotTrippingBlock,
        VarDidNotPickup,
        DidNotLeadThePickup,
        LowDtPickup,
        HighDtPickup,
        SecondaryFailed,
        BelowZoneFailed,
        Timeout,
        OvertripFailed,
        OvershootFailed,
        PositiveFaultDetected,
        NegativeFaultDetected,
        AInvalidFault,
        BInvalidFault,
        ABInvalidFault,
        NoneInvalidFault,
        DifferentialAPharsesFailed,
        DifferentialBPharsesFailed,
        DifferentialCPharsesFailed,
        DifferentialIEnFailed,
        IncorrectDirection,
        ThirdZone,
        DownstreamAndUpstream,
        DownstreamReach,
        UpstreamReach,
        ResetFail,
        InputFail,
        NonTripFail,
        TrippingFail,
        StartingFail,
        ExtendedStartingFail,
        UnwantedTrip,
        TooEarly,
        TooLate,
        /// <summary>
        /// Warning1 and Warning2 are 73 and 74. Warning3 is 77 because CloseToTolerance and
        /// CloseToLimits sit between them.
        /// </summary>
        Warning1,
        Warning2,
        CloseToTolerance,
        CloseToLimits,
        Warning3
    }
