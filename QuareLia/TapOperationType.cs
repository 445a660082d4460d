/*
 * Tap operation kinds numbered 0 to 7, the last six implicitly.
 */
namespace QuareLia;
public enum TapOperationType
    {
        Manual = 0,
        Automatic = 1,
        TapChanger,
        IHV,
        MotorDriven,
        TimeOut,
        FRL_RRL,
        OperationAutomatic
    }
