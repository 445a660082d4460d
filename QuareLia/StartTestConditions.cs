/*
 * Conditions that hold back a test start, numbered 0 to 40 without gaps and each labelled through
 * EnumDescription. Immediately is 0 and so the default. The other members fall into blocks: binary
 * inputs, GPS next-full intervals, a GPS start time, and start time combined with next-full
 * intervals. Each block is followed by placeholder NoName entries.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum StartTestConditions
    {
        [EnumDescription("Immediately")]
        Immediately = 0,
        /// <summary>
        /// Binary input entries sit one above their input number, so input 0 is value 1 and input 7
        /// is value 8.
        /// </summary>
        [EnumDescription("On binary input 0")]
        OnBinary_0 = 1,
        [EnumDescription("On binary input 1")]
        OnBinary_1 = 2,
        [EnumDescription("On binary input 2")]
        OnBinary_2 = 3,
        [EnumDescription("On binary input 3")]
        OnBinary_3 = 4,
        [EnumDescription("On binary input 4")]
        OnBinary_4 = 5,
        [EnumDescription("On binary input 5")]
        OnBinary_5 = 6,
        [EnumDescription("On binary input 6")]
        OnBinary_6 = 7,
        [EnumDescription("On binary input 7")]
        OnBinary_7 = 8,
        /// <summary>
        /// NoName01 and NoName02 extend the binary input block to value 10 before the GPS entries
        /// begin at 11.
        /// </summary>
        [EnumDescription("On binary input No name 01")]
        NoName01 = 9,
        [EnumDescription("On binary input No name 02")]
        NoName02 = 10,
        /// <summary>
        /// GPS next-full intervals of 5, 10, 20, 30 and 60 seconds take values 11 to 15;
        /// placeholders fill 16 to 20.
        /// </summary>
        [EnumDescription("On On GPS Next Full 05s")]
        OnGps_NextFull_05s = 11,
        [EnumDescription("On On GPS Next Full 10s")]
        OnGps_NextFull_10s = 12,
        [EnumDescription("On On GPS Next Full 20s")]
        OnGps_NextFull_20s = 13,
        [EnumDescription("On On GPS Next Full 30s")]
        OnGps_NextFull_30s = 14,
        [EnumDescription("On On GPS Next Full 60s")]
        OnGps_NextFull_60s = 15,
        [EnumDescription("On On GPS Next Full No name 03")]
        NoName03 = 16,
        [EnumDescription("On On GPS Next Full No name 04")]
        NoName04 = 17,
        [EnumDescription("On On GPS Next Full No name 05")]
        NoName05 = 18,
        [EnumDescription("On On GPS Next Full No name 06")]
        NoName06 = 19,
        [EnumDescription("On On GPS Next Full No name 07")]
        NoName07 = 20,
        /// <summary>
        /// OnGps_StartTime is 21, and NoName08 to NoName16 occupy 22 to 30.
        /// </summary>
        [EnumDescription("On On GPS Start Time")]
        OnGps_StartTime = 21,
        [EnumDescription("On On GPS Start Time No name 08")]
        NoName08 = 22,
        [EnumDescription("On On GPS Start Time No name 09")]
        NoName09 = 23,
        [EnumDescription("On On GPS Start Time No name 10")]
        NoName10 = 24,
        [EnumDescription("On On GPS Start Time No name 11")]
        NoName11 = 25,
        [EnumDescription("On On GPS Start Time No name 12")]
        NoName12 = 26,
        [EnumDescription("On On GPS Start Time No name 13")]
        NoName13 = 27,
        [EnumDescription("On On GPS Start Time No name 14")]
        NoName14 = 28,
        [EnumDescription("On On GPS Start Time No name 15")]
        NoName15 = 29,
        [EnumDescription("On On GPS Start Time No name 16")]
        NoName16 = 30,
        /// <summary>
        /// Start time combined with next-full intervals runs 31 to 35 in the same 5, 10, 20, 30, 60
        /// second order as 11 to 15, so each is exactly 20 higher; for example, the 20 s entry is
        /// 13 there and 33 here.
        /// </summary>
        [EnumDescription("On On GPS Start Time/ Next Full 05s")]
        OnGps_StartTime_NextFull05s = 31,
        [EnumDescription("On On GPS Start Time/ Next Full 10s")]
        OnGps_StartTime_NextFull10s = 32,
        [EnumDescription("On On GPS Start Time/ Next Full 20s")]
        OnGps_StartTime_NextFull20s = 33,
        [EnumDescription("On On GPS Start Time/ Next Full 30s")]
        OnGps_StartTime_NextFull30s = 34,
        [EnumDescription("On On GPS Start Time/ Next Full 60s")]
        OnGps_StartTime_NextFull60s = 35,
        /// <summary>
        /// NoName17 to NoName21 close the range at 40; a new member added without a value would
        /// take 41.
        /// </summary>
        [EnumDescription("On On GPS Start Time/ Next Full No name 17")]
        NoName17 = 36,
        [EnumDescription("On On GPS Start Time/ Next Full No name 18")]
        NoName18 = 37,
        [EnumDescription("On On GPS Start Time/ Next Full No name 19")]
        NoName19 = 38,
        [EnumDescription("On On GPS Start Time/ Next Full No name 20")]
        NoName20 = 39,
        [EnumDescription("On On GPS Start Time/ Next Full No name 21")]
        NoName21 = 40
    }
