/*
 * Two choices: det_Ft as 0 and CustomRio as 1.
 */
namespace QuareLia;
public enum Type_Det_Rio_Custom_s
    {
        det_Ft = 0,
        CustomRio = 1
    }
