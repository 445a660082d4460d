/*
 * Holds one analog channel as integer sample times T and integer raw values, and turns the raw
 * value at any time into a scaled reading. GetY finds the two samples around the time and hands
 * them to Mathematics.Interpolation. It then applies the linear coefficients A and B, multiplies
 * by ScaleWithPS and divides by 100. The copy constructor and Copy carry the channel fields over
 * on top of what Signal copies, and Generate resets the series to zeros.
 */
using System;
using System.Linq;
using ZedGraph;
using QuareLia.Arithmetic;
using QuareLia.Rio;

namespace QuareLia.DataManager
{
    public class AnalogSignal : Signal, IDisposable
    {
        public AnalogSignal(XRioDataContainer xrioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting) : base(xrioData, hardwareData, globalSetting)
        {
            // Scale 100 with Primary and Secondary of 1 makes ScaleWithPS / 100 equal 1, so a new
            // signal reports A * y + B unchanged.
            this.Scale = 100;
            this.Primary = 1;
            this.Secondary = 1;
            this.PrimaryMain = 1;
            this.SecondaryMain = 1;
            this.ZaribForFileThatContainLageCoeficientRenvaVio = 1;
        }

        public AnalogSignal(AnalogSignal other) : base(other)
        {
            this.ChannelPhase = other.ChannelPhase;
            this.CCBM = other.CCBM;
            this.A = other.A;
            this.B = other.B;
            this.Unit = other.Unit;
            this.Skew = other.Skew;
            this.Min = other.Min;
            this.Max = other.Max;
            this.Secondary = other.Secondary;
            this.Primary = other.Primary;
            this.PS = other.PS;
            this.Scale = other.Scale;
            this.ZaribForFileThatContainLageCoeficientRenvaVio = other.ZaribForFileThatContainLageCoeficientRenvaVio;
        }

        ~AnalogSignal()
        {
        }

        public string ChannelPhase { get; set; }
        public string CCBM { get; set; }
        public double A { get; set; }
        public double B { get; set; }
        public FormatTypes Unit { get; set; }
        public string MainUnit { get; set; }
        public double Skew { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public double SecondaryMain { get; set; }
        public double PrimaryMain { get; set; }
        public double ZaribForFileThatContainLageCoeficientRenvaVio { get; set; }
        public PrimarySecondary PSMain { get; set; }
        public double Secondary { get; set; }
        public double Primary { get; set; }
        public PrimarySecondary PS { get; set; }
        public double Scale { get; set; }
        /// <summary>
        /// Multiplies Scale by Secondary / Primary when PS is 0 and by 1 otherwise; for example
        /// Scale 100, Secondary 1, Primary 1000 and PS 0 give 0.1, and GetY then divides that by
        /// 100. A Primary of 0 in that case gives infinity or NaN from the double division.
        /// </summary>
        public double ScaleWithPS
        {
            get
            {
                return this.Scale * (this.GlobalSetting.IsPrimary ? (PS == 0 ? (this.Secondary / this.Primary) : 1) : (PS == 0 ? (this.Secondary / this.Primary) : 1));
            }
        }

        public override double GetY(double t)
        {
            if (this.T.Count > 1)
            {
                // Needs at least two samples. The index comes from t divided by the spacing of the
                // first two times, so it only matches t when T starts at 0 and is evenly spaced.
                // For T = 0, 10, 20 and t = 15 the step is 10 and indices 1 and 2 are used. At t =
                // 20 the second index is 3, which is out of range, so the result is 0. A t between
                // -10 and 0 truncates to index 0.
                int delta_t = this.T[1] - this.T[0];
                int t_point1 = (int)(t / delta_t);
                int t_point2 = t_point1 + 1;
                if (t_point1 < this.T.Count && t_point1 >= 0 && t_point2 < this.T.Count && t_point2 >= 0)
                {
                    int t1 = this.T[t_point1];
                    int t2 = this.T[t_point2];
                    double v1 = this.Value[t_point1];
                    double v2 = this.Value[t_point2];

                    double y = Mathematics.Interpolation(t1, t2, v1, v2, t);
                    return ((this.A * y) + this.B) * this.ScaleWithPS / 100;

                }
            }
            return 0;
        }
        /// <summary>
        /// Sizes Value to (t1 - t0) / samplingRate entries, truncated, by trimming from the end or
        /// appending zeros; t0 = 0, t1 = 1 and samplingRate 0.25 give four entries. Every entry is
        /// then zeroed and A and B are cleared, so A * y + B in GetY is 0. T is not touched.
        /// </summary>
        public void Generate(double amplitude, double phase, double frequency, double amplitude0, double t0, double t1, double samplingRate)
        {
            int num_data = (int)((t1 - t0) / samplingRate);
            if (this.Value.Count > num_data)
            {
                this.Value.RemoveRange(num_data, this.Value.Count - num_data);
            }
            else if (this.Value.Count < num_data)
            {
                while (this.Value.Count != num_data)
                {
                    this.Value.Add(0);
                }
            }

            for (int i = 0; i < num_data; i++)
            {
                this.Value[i] = 0;
            }

            this.A = 0;
            this.B = 0;
        }

        public override object Clone()
        {
            return new AnalogSignal(this);
        }

        public override void Copy(Signal other)
        {
            // other must be an AnalogSignal, otherwise each as cast yields null and the first
            // field read throws NullReferenceException; the base call runs first so the shared
            // series are replaced before the channel fields.
            base.Copy(other);
            this.ChannelPhase = (other as AnalogSignal).ChannelPhase;
            this.CCBM = (other as AnalogSignal).CCBM;
            this.A = (other as AnalogSignal).A;
            this.B = (other as AnalogSignal).B;
            this.Unit = (other as AnalogSignal).Unit;
            this.Skew = (other as AnalogSignal).Skew;
            this.Min = (other as AnalogSignal).Min;
            this.Max = (other as AnalogSignal).Max;
            this.Secondary = (other as AnalogSignal).Secondary;
            this.Primary = (other as AnalogSignal).Primary;
            this.PS = (other as AnalogSignal).PS;
            this.Scale = (other as AnalogSignal).Scale;
            this.ZaribForFileThatContainLageCoeficientRenvaVio = (other as AnalogSignal).ZaribForFileThatContainLageCoeficientRenvaVio;
        }

        public override string ToString()
        {
            // Throws NullReferenceException while Channel is null, which it is after the first
            // constructor unless it is assigned later.
            return this.Channel.ToString();
        }
    }
}
