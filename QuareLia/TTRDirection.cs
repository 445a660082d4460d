/*
 * Ratio test directions; Backward and Forward carry no description and take values 2 and 3.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TTRDirection
    {
        [EnumDescription("Prim-Sec")]
        PriSec = 0,
        [EnumDescription("Prim-Tert")]
        PriTert = 1,
        Backward,
        Forward
    }
