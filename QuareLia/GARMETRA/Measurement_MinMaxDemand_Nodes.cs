/*
 * Nodes tagged with description strings. Min_Max_Demand has value 3 both here and in
 * Measurement_Nodes, with the same text, "Min/Max/Demand".
 */
using QuareLia.ComponentModel;
using System.Windows.Forms;
using System;

namespace QuareLia.GARMETRA
{
    public enum Measurement_MinMaxDemand_Nodes 
    {
        [EnumDescription("Demand")]
        Demand,
        [EnumDescription("U/I,MIN/MAX,")]
        UI_MIN_MAX,
        [EnumDescription("Temperature Minimum Maximum Counter")]
        Temperature_Minimum_Maximum_Counter,
        [EnumDescription("Min/Max/Demand")]
        Min_Max_Demand,        
    }
}
