/*
 * A mutable pair of a double time and an integer frame index, set by the constructor and
 * changeable through the properties.
 */
using System;

namespace QuareLia.DataManager
{
    public class TimeFrameValue : IDisposable
    {
        public TimeFrameValue(double time, int frameIndex)
        {
            Time = time;
            FrameIndex = frameIndex;
        }

        ~TimeFrameValue()
        {
            
        }

        public double Time { get; set; }

        public int FrameIndex { get; set; }

        public void Dispose()
        {
        }
    }
}
