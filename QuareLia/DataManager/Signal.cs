/*
 * Serves as the base type for a sampled channel. It holds references to the shared XRio, hardware
 * and global-setting objects, plot attributes, a PPL point list and the parallel T and Value
 * integer lists that subclasses read in GetY. The copy constructor chains to the main constructor
 * for fresh lists and then fills them. Copy clears and refills the existing lists in place.
 */
using System;
using System.Collections.Generic;
using ZedGraph;
using System.Drawing;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public class Signal : IDisposable
    {
        private Color[] colors = { Color.Blue, Color.Red, Color.Green, Color.Black, Color.Magenta, Color.Orange, Color.Purple };

        public Signal(XRioDataContainer xrioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            this.XRioData = xrioData;
            this.HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;
            this.PPL = new PointPairList();
            this.T = new List<int>();
            this.Value = new List<int>();
            this.ValueOfExcel = new List<double>();

            this.Symbol = SymbolType.None;
            this.IsLineVisible = true;
        }

        /// <summary>
        /// The three context objects are passed on by reference and so are shared with other, while
        /// PPL is cloned and T, Value and ValueOfExcel get their own lists.
        /// </summary>
        public Signal(Signal other) : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            this.PPL = other.PPL.Clone();
            this.Symbol = other.Symbol;
            this.Color = other.Color;
            this.IsLineVisible = other.IsLineVisible;
            this.Type = other.Type;
            this.T.AddRange(other.T);
            this.Value.AddRange(other.Value);
            this.ValueOfExcel.AddRange(other.ValueOfExcel);
            this.Channel = other.Channel;
        }

        ~Signal()
        {
        }

        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        public PointPairList PPL { get; set; }
        public SymbolType Symbol { get; set; }
        public System.Drawing.Color Color { get; set; }
        public bool IsLineVisible { get; set; }
        public SignalType Type { get; set; }
        public List<int> T { get; set; }
        public List<int> Value { get; set; }
        public List<double> ValueOfExcel { get; set; }
        public string Channel { get; set; }

        public virtual object Clone()
        {
            return new Signal(this);
        }

        public virtual void Copy(Signal other)
        {
            // Keeping the same list instances means anything already holding this.PPL, this.T or
            // this.Value sees the new contents; the context objects are left unchanged.
            this.PPL.Clear();
            for (int i = 0; i < other.PPL.Count; i++)
            {
                this.PPL.Add(other.PPL[i].X, other.PPL[i].Y);
            }
            this.Symbol = other.Symbol;
            this.Color = other.Color;
            this.IsLineVisible = other.IsLineVisible;
            this.Type = other.Type;
            this.T.Clear();
            this.T.AddRange(other.T);
            this.Value.Clear();
            this.Value.AddRange(other.Value);
            this.ValueOfExcel.Clear();
            this.ValueOfExcel.AddRange(other.ValueOfExcel);
            this.Channel = other.Channel;
        }

        public virtual double GetY(double t)
        {
            // The base answer for any time is 0; AnalogSignal and DigitalSignal override it with
            // their own lookups.
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
