/*
 * Test types 0 to 5 with display text, followed by eight undescribed members numbered 6 to 13.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TestTypes
    {
        [EnumDescription("Shot")]
        Shot = 0,
        [EnumDescription("Check")]
        Check = 1,
        [EnumDescription("Search")]
        Search = 2,
        [EnumDescription("PickUp DropOff")]
        PickUp_DropOff = 3,
        [EnumDescription("Stability")]
        Stability = 4,
        /// <summary>
        /// Function is labelled "Synchronizer", so its display text differs from its member name.
        /// </summary>
        [EnumDescription("Synchronizer")]
        Function = 5,
        F,
        N,
        O,
        Predefined_Fault,
        RealRio,
        Single,
        Distance,
        no
    }
