/*
 * Choices for a distance protection component: overcurrent element compatibility, zone type, zone
 * shape and fault loop selection, with display texts for most members.
 */
using QuareLia.ComponentModel;
using System;

namespace QuareLia.Rio
{
    #region Enums
    public enum OvercurrentElementCompatibility
    {
        /// <summary>
        /// TU240ELEMENTS is pinned at 0, and the next two members follow as 1 and 2.
        /// </summary>
        [EnumDescription("Advanced Elements")]
        TU240ELEMENTS=0,
        [EnumDescription("Simple Fault Loops")]
        TU230FAULTLOOPS ,
        [EnumDescription("Zero-Sensitive Elements")]
        ZEROSENSITIVE,
    }

    [Serializable]
    public enum DistanceZoneTypes
    {
        [EnumDescription("Tripping")]
        TRIPPING,
        [EnumDescription("Starting")]
        STARTING,
        [EnumDescription("Extended")]
        EXTENDED,
        [EnumDescription("Non-Tripping")]
        NONTRIPPING,
        /// <summary>
        /// GENERAL and the members after it carry no EnumDescription, unlike the first four.
        /// </summary>
        GENERAL,
        Forward,
        Reverse,
        NonDirectional
    }
    public enum DistanceZoneShapeTypes
    {
        Generic,
        Mho,
        Lens
    }
    public enum DistanceFaultLoops
    {
        /// <summary>
        /// ALL, LN and LL are group choices at 0 to 2; the single loops start at L1N = 3.
        /// </summary>
        [EnumDescription(@"All")]
        ALL,
        [EnumDescription(@"LN")]
        LN,
        [EnumDescription(@"LL")]
        LL,
        [EnumDescription(@"L1N")]
        L1N,
        [EnumDescription(@"L2N")]
        L2N,
        [EnumDescription(@"L3N")]
        L3N,
        [EnumDescription(@"L1-L2")]
        L1L2,
        [EnumDescription(@"L2-L3")]
        L2L3,
        [EnumDescription(@"L3-L1")]
        L3L1,
        [EnumDescription(@"L1-L2-L3")]
        L1L2L3
    }
    #endregion
}
