/*
 * Lists annunciation nodes, each tagged with an EnumDescription string. Members are numbered 0 to
 * 4 in declaration order, so Statistics is 4.
 */
using QuareLia.ComponentModel;
using System.Windows.Forms;
using System;

namespace QuareLia.GARMETRA
{
    public enum Annunciation_Nodes 
    {
        [EnumDescription("Event Log")]
        Event_Log,
        [EnumDescription("Trip Log")]
        Trip_Log,
        [EnumDescription("General Interrogation")]
        General_Interrogation,
        [EnumDescription("Spontaneous Annunciation")]
        Spontaneous_Annunciation,
        [EnumDescription("Statistics")]
        Statistics,
    }
}
