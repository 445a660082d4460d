/*
 * Message keys whose EnumDescription holds the text for each case; most texts end by referring the
 * reader to help. Values follow declaration order, starting with DuringTestCantTabChanged at 0, so
 * inserting a member shifts all later ones.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum ForbiddenText
    {
        [EnumDescription("During test, tab can not be changed: to see details refer to help")] DuringTestCantTabChanged,
        [EnumDescription("During test, table row can not be changed: to see details refer to help")] DuringTestCantRowChanged,
        [EnumDescription("Error Number: to see details refer to help")] ErrorNumber,
        [EnumDescription("In this condition of room status, shot or check or search can not be added: to see details refer to help")] InThisConditionShotCheckSearchCanNotAdd,
        [EnumDescription("No test added: to see details refer to help: to see details refer to help")] NoTestAdded,
        [EnumDescription("In this condition of room status, single test can not be added: to see details refer to help")] InThisConditionOfRoomStatusSingleTestCanNotBeAdded,
        [EnumDescription("In this condition, magnetic cursur, magnetic check and magnetic search can not move: to see details refer to help")] InThisConditionMagneticCursurCheckSearchCanNotMove,
        [EnumDescription("Zoom is very small: to see details refer to help")] ZoomIsVerySmall,
        [EnumDescription("Zoom is very large: to see details refer to help")] ZoomIsVeryLarge,
        [EnumDescription("Please select a row: to see details refer to help")] PleaseSelectARow,
        /// <summary>
        /// The longest text; it covers both exceeding a maximum and falling below a minimum.
        /// </summary>
        [EnumDescription("One or more voltages and/or currents will exceed its maximum limit or will fall below its minimum limit and it changed to last value: to see details refer to help")] OneOrMoreVoltageCurrentWillExceed,
        [EnumDescription("No suitable answer from connection: to see details refer to help")] NoSuaitableAnswer,

        /// <summary>
        /// Backslash escapes put literal double quotes around the screen and button names inside
        /// the text.
        /// </summary>
        [EnumDescription("Hardware is not up to date. Please go to \"General Setting\" in Home screen and press \"Connection Test and Show Errors\"")] UpdateSoftware,

        [EnumDescription("In shot mode, can not click in this area: to see details refer to help")] CanNotClickInThisArea,
        [EnumDescription("Comtrade Load Faild!: to see details refer to help")] ComtradeLoadFaild,
        [EnumDescription("Test freez, because it has error!: to see details refer to help")] Testfreezbecauseithaserror,
        
        /// <summary>
        /// SmallzoomItFixed, value 16, and UpdateSoftware, value 12, are the described members
        /// without the help reference.
        /// </summary>
        [EnumDescription("Small zoom!!!!!! It Fixed")] SmallzoomItFixed,
        /// <summary>
        /// The last four members, valued 17 to 20, have no EnumDescription, so no message text is
        /// attached here.
        /// </summary>
        PD9,
        Read_Error_TCA_and_Stop_Test,
        f0909_Characteristicxbbc_InternalError,
        ReadingComtrade
    }
}
