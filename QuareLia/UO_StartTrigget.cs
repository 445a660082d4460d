/*
 * Start triggers; the first three are labelled, and their contact labels name C2 for pickup and C1
 * for trip.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_StartTrigget
    {
        [EnumDescription("Pickup/Dropoff contact (C2)")]
        PickupContact = 0,
        [EnumDescription("Space Key (LED)")]
        SpaceKey = 1,
        [EnumDescription("Trip contact (C1)")]
        TripContact = 2,
        /// <summary>
        /// Members from BinaryInput0FallingEdge on lack descriptions and take values 3 through 10.
        /// </summary>
        BinaryInput0FallingEdge,
        BinaryInput1FallingEdge,
        All,
        C1,
        C2,
        ManualAndTrigger,
        Manualy,
        TimeElapsed
    }
