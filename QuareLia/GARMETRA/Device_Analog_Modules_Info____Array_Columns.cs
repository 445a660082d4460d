/*
 * Names array columns 0 to 3, so Module____CalibValid_Coll is index 3 when cast to int.
 */
using QuareLia.ComponentModel;

namespace QuareLia.GARMETRA
{
    public enum Device_Analog_Modules_Info____Array_Columns
    {
        Module____Type_Col,
        Module____NotUsed_or_Used_Col,
        Module____App_Coll,
        Module____CalibValid_Coll,
    }
}
