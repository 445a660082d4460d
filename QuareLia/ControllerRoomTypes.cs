/*
 * Thirty-two controller room kinds; the first ten carry EnumDescription text and the rest carry
 * none.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum ControllerRoomTypes
    {
        [EnumDescription("Sequencer")] Sequencer,
        [EnumDescription("Distance")] Distance,
        /// <summary>
        /// Name and description differ here: DifferentialNormal is described only as
        /// "Differential".
        /// </summary>
        [EnumDescription("Differential")] DifferentialNormal,
        [EnumDescription("Differential (Harmonics)")] DifferentialHarmonic,
        [EnumDescription("VIStarting")] VIStarting,
        [EnumDescription("Overcurrent")] Overcurrent,
        [EnumDescription("Meter")] Meter,
        [EnumDescription("Transducer")] Transducer,
        [EnumDescription("Synchronizer")] Synchronizer,
        [EnumDescription("VCC")] VCC,
        /// <summary>
        /// No member from here on has a description; Directional is 10 and Normal, the last, is 31,
        /// so inserting a member above shifts every later value.
        /// </summary>
        Directional,
        Function,
        Hub,
        Location,
        Master,
        Medium,
        ModelControllerRoom,
        PickUP_DropOut,
        PickUpDropOff,
        ServiceControllerRoom,
        ShotIncrementYT,
        Stability,
        TransformerOvercurrent,
        WiggleControllerRoom,
        C01_AMP_ITF,
        AMP,
        AMTester,
        Abstract,
        Unknown,
        General,
        HardWareTest,
        Normal
    }
}
