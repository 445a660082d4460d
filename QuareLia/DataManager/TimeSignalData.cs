/*
 * Builds a sampled time axis for a test. FillSignals splits a time range into evenly spaced
 * points, tags each point with the index of the test frame it falls in, and then runs a
 * per-channel step for every analog output channel. When called without arguments, the range runs
 * from zero to the sum of the frame durations that TestInfo reports. NumberOfPoints and SampleRate
 * are tied together, and LimitNumberOfPoints decides which one is kept and which is derived.
 * TimeFrameValueList is reused between calls and grows or shrinks to the needed count.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using QuareLia;

namespace QuareLia.DataManager
{
    public class TimeSignalData : IDisposable
    {
        #region Constructor/Destructor

        public TimeSignalData(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, TestInfo testInfo, _Test testNear)
        {
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;
            TestInfo = testInfo;

            // With these defaults and LimitNumberOfPoints false, a 1 s range gives 1500 points.
            NumberOfPoints = 1500;
            SampleRate = 1500;

            TimeFrameValueList = new List<TimeFrameValue>();
            AnalogSignals = new List<SignalData>();
            // One SignalData per configured analog output channel, so AnalogSignals indexes match
            // the channel numbers used in FillSignals.
            for (int i = 0; i < hardwareData.AnalogOutputConfig.Channels.Count; i++)
            {
                AnalogSignals.Add(new SignalData());
            }

            // DigitalSignals starts empty, and nothing in this class sizes it.
            DigitalSignals = new List<SignalData>();
        }

        /// <summary>
        /// TestInfo and the point settings are copied, so FillSignals() can be called on a copy.
        /// </summary>
        public TimeSignalData(TimeSignalData other)
        {
            XRioData = other.XRioData;
            HardwareData = other.HardwareData;
            GlobalSetting = other.GlobalSetting;
            TestInfo = other.TestInfo;
            LimitNumberOfPoints = other.LimitNumberOfPoints;
            NumberOfPoints = other.NumberOfPoints;
            SampleRate = other.SampleRate;
            // The list holds its own TimeFrameValue objects, since FillSignals writes
            // Time and FrameIndex into them in place.
            TimeFrameValueList = other.TimeFrameValueList.Select(t => new TimeFrameValue(t.Time, t.FrameIndex)).ToList();
            AnalogSignals = Utilities.Clone(other.AnalogSignals);
            DigitalSignals = Utilities.Clone(other.DigitalSignals);
        }

        ~TimeSignalData()
        { }

        #endregion

        #region Properties

        public XRioDataContainer XRioData { get; set; }

        public HardwareConfiguration HardwareData { get; set; }

        public GlobalSetting GlobalSetting { get; set; }

        public TestInfo TestInfo { get; set; }

        public List<TimeFrameValue> TimeFrameValueList { get; set; }

        #region signalData
        public List<SignalData> AnalogSignals { get; set; }
        public List<SignalData> DigitalSignals { get; set; }
        #endregion

        public bool LimitNumberOfPoints { get; set; }

        public int NumberOfPoints { get; set; }

        public int SampleRate { get; set; }
        #endregion

        #region public method

        public void FillSignals()
        {
            double tmin, tmax;
            CalculateTMinTMaxFromTestInfo(out tmin, out tmax);
            FillSignals(tmin, tmax);
        }

        /// <summary>
        /// tmin stays 0 and tmax is the sum of all frame durations; for example, frames of 0.5, 1.0
        /// and 0.25 s give tmax 1.75, and an empty frame list gives 0 and 0.
        /// </summary>
        private void CalculateTMinTMaxFromTestInfo(out double tmin, out double tmax)
        {
            tmin = 0;
            tmax = 0;
            List<double> framesTime = this.TestInfo.GetFrameTimes();

            for (int frameNumber = 0; frameNumber < framesTime.Count; frameNumber++)
            {
                tmax += framesTime[frameNumber];
            }
        }

        public void FillSignals(double tMin, double tMax)
        {

            // Keeps one setting and derives the other from the range, rounding up: 2 s at 1500
            // gives 3000 points, and a fixed 1500 points over 0.5 s gives a sample rate of 3000. A
            // zero-length range gives 0 points in the first branch, so no points are filled and
            // only the closing point is added.
            if (!LimitNumberOfPoints)
                NumberOfPoints = (int)Math.Ceiling((tMax - tMin) * SampleRate);
            else
                SampleRate = (int)Math.Ceiling(NumberOfPoints / (tMax - tMin));

            // A single point would make the step below divide by zero, so it is raised to two,
            // which places the points at tMin and tMax.
            if (NumberOfPoints - 1 == 0)
                NumberOfPoints = 2;

            // The spacing puts the first point at tMin and the last computed point at tMax; for
            // example, 0 to 1 s with 5 points gives a step of 0.25.
            double timeStep = (tMax - tMin) / (NumberOfPoints - 1);

            // Existing TimeFrameValue objects are reused, and new ones are appended as zeros to be
            // overwritten below; surplus entries, including the closing point from a previous
            // call, are removed from the front.
            if (TimeFrameValueList.Count < NumberOfPoints)
            {
                while (TimeFrameValueList.Count != NumberOfPoints)
                    TimeFrameValueList.Add(new TimeFrameValue(0.0, 0));
            }
            if (TimeFrameValueList.Count > NumberOfPoints)
                TimeFrameValueList.RemoveRange(0, TimeFrameValueList.Count - NumberOfPoints);

            List<double> cumlativeFramesTimes = TestInfo.GetCumulativeFrameTimes();

            int frameIndex = 0;
            for (int pointNumber = 0; pointNumber < NumberOfPoints; pointNumber++)
            {
                // Rounding to ten decimals removes floating error from tMin + step * n, so a point
                // that should land on a frame boundary compares equal to it instead of just above
                // it.
                TimeFrameValueList[pointNumber].Time = Math.Round(tMin + timeStep * pointNumber, 10);
                // cumlativeFramesTimes holds frame end times, and frameIndex only moves forward
                // because point times rise. Because the test is strict, a point exactly on a
                // boundary stays in the earlier frame: with ends 0.5 and 1.5, points at 0.5 and
                // 0.75 get frames 0 and 1. tMax must not exceed the last cumulative time, or the
                // index runs past the list.
                while (TimeFrameValueList[pointNumber].Time > cumlativeFramesTimes[frameIndex])
                {
                    frameIndex++;
                }
                TimeFrameValueList[pointNumber].FrameIndex = frameIndex;
            }
            // A closing point at exactly tMax is appended with the last frame index, so the list
            // ends up with NumberOfPoints + 1 entries.
            TimeFrameValueList.Add(new TimeFrameValue(tMax, frameIndex));

            for (int channelNumber = 0; channelNumber < HardwareData.AnalogOutputConfig.Channels.Count; channelNumber++)
            {
                FillAnalogSignals(channelNumber);
            }
        }

        private void FillAnalogSignals(int channelNumber)
        {
            bool isChannelActive = false;
            // Channels from AnalogVoltageOutputCount onward are the current channels, offset by
            // that count.
            if (channelNumber < Constants.AnalogVoltageOutputCount)
                isChannelActive = this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[channelNumber].Active;
            else
                isChannelActive = this.HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[channelNumber - Constants.AnalogVoltageOutputCount].Active;

            if (isChannelActive)
            {
                for (int pointIndex = 0; pointIndex < TimeFrameValueList.Count; pointIndex++)
                {
                    int frameIndex = TimeFrameValueList[pointIndex].FrameIndex;
                }
            }
        }

        private void FillAnalogSignals(FragInfo fragInfo)
        {
            for (int channelNumber = 0; channelNumber < HardwareData.AnalogOutputConfig.Channels.Count; channelNumber++)
            {
                bool isChannelActive = false;
                if (channelNumber < Constants.AnalogVoltageOutputCount)
                    isChannelActive = this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[channelNumber].Active;
                else
                    isChannelActive = this.HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[channelNumber - Constants.AnalogVoltageOutputCount].Active;

                // Passes each channel's active flag, the point list, and that channel's column
                // from the first three rows of fragInfo.Table; Table must therefore have at least
                // three rows that cover every channel index.
                AnalogSignals[channelNumber].Fill(isChannelActive, this.TimeFrameValueList, fragInfo.Table[0][channelNumber], fragInfo.Table[1][channelNumber], fragInfo.Table[2][channelNumber]);
            }
        }

        #endregion

        public object Clone()
        {
            // The clone gets new TimeFrameValue objects, while XRioData, HardwareData,
            // GlobalSetting and TestInfo are the same references as the source's.
            return new TimeSignalData(this);
        }

        public void Dispose()
        {
        }
    }
}
