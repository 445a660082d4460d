/*
 * Measurement nodes, each with a description string. Min_Max_Demand, with value 3, shares its name
 * and text with the member in Measurement_MinMaxDemand_Nodes.
 */
using QuareLia.ComponentModel;
using System.Windows.Forms;
using System;

namespace QuareLia.GARMETRA
{
    public enum Measurement_Nodes 
    {
        [EnumDescription("Primary Values")]
        Primary_Values,
        [EnumDescription("Secondary Values")]
        Secondary_Values,
        [EnumDescription("Percent Values")]
        Percent_Values,
        [EnumDescription("Min/Max/Demand")]
        Min_Max_Demand,
        [EnumDescription("Others")]
        Others,
    }
}
