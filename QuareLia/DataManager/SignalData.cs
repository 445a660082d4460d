/*
 * Stores a named list of values and, when asked, overwrites it with a sine sampled at the times in
 * a list of TimeFrameValue entries.
 */
using System;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class SignalData : ICloneable, IDisposable
    {
        public SignalData()
        {
            this.SignalValue = new List<double>();
        }

        public SignalData(SignalData other)
        {
            this.SignalValue = new List<double>(other.SignalValue);
        }

        #region Properties
        public string Name { get; set; }
        public List<double> SignalValue { get; set; }
        #endregion

        public void Fill(bool active, List<TimeFrameValue> timeValue, double amplitude, double phase, double frequency)
        {
            // Nothing changes when active is false. Otherwise the list is matched to timeValue's
            // length by appending zeros or by removing entries from the front. Each slot then gets
            // amplitude * Constants.Sqrt2 * sin(2π·frequency·Time + phase·π/180), with phase in
            // degrees. For phase 90 and Time 0 the sine is 1, giving amplitude * Constants.Sqrt2.
            if (active)
            {
                if (this.SignalValue.Count < timeValue.Count)
                {
                    while (this.SignalValue.Count != timeValue.Count)
                    {
                        this.SignalValue.Add(0);
                    }
                }
                if (this.SignalValue.Count > timeValue.Count)
                {
                    this.SignalValue.RemoveRange(0, (this.SignalValue.Count - timeValue.Count));
                }
                for (int i = 0; i < timeValue.Count; i++)
                {
                    this.SignalValue[i] = (amplitude * Constants.Sqrt2 * Math.Sin((2 * Math.PI * frequency * timeValue[i].Time) + (phase * Math.PI / 180)));
                }
            }
        }

        public object Clone()
        {
            return new SignalData(this);
        }

        public void Dispose()
        {
        }
    }
}
