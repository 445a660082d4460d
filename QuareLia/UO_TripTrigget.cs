/*
 * Trip trigger choices with one member, TripContact, valued 0.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum UO_TripTrigget
    {
        [EnumDescription("Trip contact (C1)")]
        TripContact = 0
    }
