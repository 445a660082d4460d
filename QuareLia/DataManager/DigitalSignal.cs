/*
 * Represents an on/off channel whose value at a given time is found by a step lookup. GetY returns
 * the stored Value of the first sample time at or after t, and copies carry InitialValue along
 * with the Signal fields.
 */
using System;
using ZedGraph;
using QuareLia.Arithmetic;
using System.Drawing;
using QuareLia.Rio;

namespace QuareLia.DataManager
{
    public class DigitalSignal : Signal, IDisposable
    {
        public DigitalSignal(XRioDataContainer xrioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, string name = "") : base(xrioData, hardwareData, globalSetting)
        {
            this.Color = Color.Black;
            this.Channel = name;
        }

        public DigitalSignal(DigitalSignal other) : base(other)
        {
            this.InitialValue = other.InitialValue;
        }

        ~DigitalSignal()
        {
        }

        public int InitialValue { get; set; }
        
        public override void Copy(Signal other)
        {
            base.Copy(other);
            // other must be a DigitalSignal, or the as cast yields null and this line throws.
            this.InitialValue = (other as DigitalSignal).InitialValue;
        }

        public override object Clone()
        {
            return new DigitalSignal(this);
        }

        public override double GetY(double t)
        {
            if (this.T.Count > 1)
            {
                // For T = 0, 10, 20, both t = 5 and t = 10 pick index 1; a t above 20 finds
                // nothing, gives -1 and falls through to return 0.
                int t_point = this.T.FindIndex(_t => t <= _t);
                if (t_point < this.T.Count && t_point >= 0)
                {
                    return this.Value[t_point];
                }
            }
            return 0;
        }

        public override string ToString()
        {
            return this.Channel.ToString();
        }
    }
}
