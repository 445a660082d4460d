/*
 * Two statistics nodes, Statistics at 0 and SetPoints_Statistic at 1, each tagged with a
 * description string.
 */
using QuareLia.ComponentModel;
using System.Windows.Forms;
using System;

namespace QuareLia.GARMETRA
{
    public enum Annunciation_Statistics_Nodes 
    {
        [EnumDescription("Statistics")]
        Statistics,
        [EnumDescription("Set Points (Statistic)")]
        SetPoints_Statistic,

    }
}
