/*
 * Holds three shared status images, Error_16, HighWarning_16 and Warning_16, which only code in
 * the same assembly can assign.
 */
using System.Drawing;

namespace QuareLia.Properties
{
    public class Resources
    {
        public static Image Error_16 
        { 
            get;
            internal set;
        }

        public static Image HighWarning_16
        {
            get;
            internal set;
        }
        
        public static Image Warning_16 
        { 
            get;
            internal set;
        }
    }
}
