/*
 * Setting comparison columns, where each of the value sets A to D has a software column and a
 * relay column. With implicit numbering, colValue_A_In_Soft is 7 and colObject is 18.
 */
using QuareLia.ComponentModel;

namespace QuareLia.GARMETRA
{
    public enum CompareSettingColumns
    {
        colRow,
        colAddress,
        colPath,
        colMenu,
        colName_In_Soft,
        colName_In_Rel,
        colUnit,
        colValue_A_In_Soft,       
        colValue_A_In_Rel,
        colValue_B_In_Soft,
        colValue_B_In_Rel,
        colValue_C_In_Soft,
        colValue_C_In_Rel,
        colValue_D_In_Soft,
        colValue_D_In_Rel,        
        colColor1,
        colColor2,
        colColor3,
        colObject,
    }
}
