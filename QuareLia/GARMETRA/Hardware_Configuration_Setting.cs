/*
 * A single-member enum whose only node has value 0 and the description "Hardware Configuration
 * Setting".
 */
using QuareLia.ComponentModel;
using System.Windows.Forms;
using System;

namespace QuareLia.GARMETRA
{
    public enum Hardware_Configuration_Setting 
    {        
        [EnumDescription("Hardware Configuration Setting")]
        Hardware_Configuration_Setting_Node,
    }
}
