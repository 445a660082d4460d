/*
 * Holds the configuration references of a _BaseFrag and a set of double properties that read and
 * write the Value of its per-channel parameter objects. Each wrapper forwards straight to the
 * matching parameter. A get or set here therefore acts on the same object whose HaveError flag
 * ErrorString and SignalError inspect. HardwareData must be assigned before either validation
 * accessor is read, since both index its AnalogeRowVisibility list.
 */
using System.Data;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag
    {

        /// <summary>
        /// Supplies AnalogeRowVisibility, the per-row flags that decide which channels the
        /// validation accessors check. While it is null, reading ErrorString or SignalError throws
        /// NullReferenceException.
        /// </summary>
        public HardwareConfiguration HardwareData { get; set; }
        
        /// <summary>
        /// Plain auto-property with no logic of its own; it stays null until assigned.
        /// </summary>
        public GlobalSetting GlobalSetting { get; set; }

       /// <summary>
       /// A System.Data.DataView held as a plain auto-property; it stays null until assigned.
       /// </summary>
       public DataView DvVector { get; set; }

        /// <summary>
        /// Both accessors forward to Va1_Amplitude.Value with no conversion or check of their own.
        /// The amplitude wrappers that follow do the same for Va2 through Vb3.
        /// </summary>
        public double Va1AmplitudeDoub
        {
            get { return Va1_Amplitude.Value; }
            set { Va1_Amplitude.Value = value; }
        }

        public double Va2AmplitudeDoub
        {
            get { return Va2_Amplitude.Value; }
            set { Va2_Amplitude.Value = value; }
        }

        public double Va3AmplitudeDoub
        {
            get { return Va3_Amplitude.Value; }
            set { Va3_Amplitude.Value = value; }
        }

        public double Vb1AmplitudeDoub
        {
            get { return Vb1_Amplitude.Value; }
            set { Vb1_Amplitude.Value = value; }
        }

        public double Vb2AmplitudeDoub
        {
            get { return Vb2_Amplitude.Value; }
            set { Vb2_Amplitude.Value = value; }
        }

        public double Vb3AmplitudeDoub
        {
            get { return Vb3_Amplitude.Value; }
            set { Vb3_Amplitude.Value = value; }
        }

        /// <summary>
        /// Current-channel amplitude wrappers for Ia1 to Ib3, forwarding to the same parameter
        /// objects that SignalError checks in rows 6 to 11.
        /// </summary>
        public double Ia1AmplitudeDoub
        {
            get { return Ia1_Amplitude.Value; }
            set { Ia1_Amplitude.Value = value; }
        }

        public double Ia2AmplitudeDoub
        {
            get { return Ia2_Amplitude.Value; }
            set { Ia2_Amplitude.Value = value; }
        }

        public double Ia3AmplitudeDoub
        {
            get { return Ia3_Amplitude.Value; }
            set { Ia3_Amplitude.Value = value; }
        }

        public double Ib1AmplitudeDoub
        {
            get { return Ib1_Amplitude.Value; }
            set { Ib1_Amplitude.Value = value; }
        }

        public double Ib2AmplitudeDoub
        {
            get { return Ib2_Amplitude.Value; }
            set { Ib2_Amplitude.Value = value; }
        }

        public double Ib3AmplitudeDoub
        {
            get { return Ib3_Amplitude.Value; }
            set { Ib3_Amplitude.Value = value; }
        }

        /// <summary>
        /// The Harmonic1 wrappers follow the same forwarding pattern, twelve of them in row order
        /// from Va1 to Ib3.
        /// </summary>
        public double Va1Harmonic1Doub
        {
            get { return Va1_Harmonic1.Value; }
            set { Va1_Harmonic1.Value = value; }
        }

        public double Va2Harmonic1Doub
        {
            get { return Va2_Harmonic1.Value; }
            set { Va2_Harmonic1.Value = value; }
        }

        public double Va3Harmonic1Doub
        {
            get { return Va3_Harmonic1.Value; }
            set { Va3_Harmonic1.Value = value; }
        }

        public double Vb1Harmonic1Doub
        {
            get { return Vb1_Harmonic1.Value; }
            set { Vb1_Harmonic1.Value = value; }
        }

        public double Vb2Harmonic1Doub
        {
            get { return Vb2_Harmonic1.Value; }
            set { Vb2_Harmonic1.Value = value; }
        }

        public double Vb3Harmonic1Doub
        {
            get { return Vb3_Harmonic1.Value; }
            set { Vb3_Harmonic1.Value = value; }
        }

        public double Ia1Harmonic1Doub
        {
            get { return Ia1_Harmonic1.Value; }
            set { Ia1_Harmonic1.Value = value; }
        }

        public double Ia2Harmonic1Doub
        {
            get { return Ia2_Harmonic1.Value; }
            set { Ia2_Harmonic1.Value = value; }
        }

        public double Ia3Harmonic1Doub
        {
            get { return Ia3_Harmonic1.Value; }
            set { Ia3_Harmonic1.Value = value; }
        }

        public double Ib1Harmonic1Doub
        {
            get { return Ib1_Harmonic1.Value; }
            set { Ib1_Harmonic1.Value = value; }
        }

        public double Ib2Harmonic1Doub
        {
            get { return Ib2_Harmonic1.Value; }
            set { Ib2_Harmonic1.Value = value; }
        }

        public double Ib3Harmonic1Doub
        {
            get { return Ib3_Harmonic1.Value; }
            set { Ib3_Harmonic1.Value = value; }
        }

        /// <summary>
        /// Phase wrappers; a value written here goes to the Phase parameter, whose error
        /// SignalError reports only when that channel's frequency value is non-zero.
        /// </summary>
        public double Va1PhaseDoub
        {
            get { return Va1_Phase.Value; }
            set { Va1_Phase.Value = value; }
        }

        public double Va2PhaseDoub
        {
            get { return Va2_Phase.Value; }
            set { Va2_Phase.Value = value; }
        }

        public double Va3PhaseDoub
        {
            get { return Va3_Phase.Value; }
            set { Va3_Phase.Value = value; }
        }

        public double Vb1PhaseDoub
        {
            get { return Vb1_Phase.Value; }
            set { Vb1_Phase.Value = value; }
        }

        public double Vb2PhaseDoub
        {
            get { return Vb2_Phase.Value; }
            set { Vb2_Phase.Value = value; }
        }

        public double Vb3PhaseDoub
        {
            get { return Vb3_Phase.Value; }
            set { Vb3_Phase.Value = value; }
        }

        public double Ia1PhaseDoub
        {
            get { return Ia1_Phase.Value; }
            set { Ia1_Phase.Value = value; }
        }

        public double Ia2PhaseDoub
        {
            get { return Ia2_Phase.Value; }
            set { Ia2_Phase.Value = value; }
        }

        public double Ia3PhaseDoub
        {
            get { return Ia3_Phase.Value; }
            set { Ia3_Phase.Value = value; }
        }

        public double Ib1PhaseDoub
        {
            get { return Ib1_Phase.Value; }
            set { Ib1_Phase.Value = value; }
        }

        public double Ib2PhaseDoub
        {
            get { return Ib2_Phase.Value; }
            set { Ib2_Phase.Value = value; }
        }

        /// <summary>
        /// Ib3PhaseDoub is the last phase wrapper; its channel is row 11, the last row the
        /// validation accessors read.
        /// </summary>
        public double Ib3PhaseDoub
        {
            get { return Ib3_Phase.Value; }
            set { Ib3_Phase.Value = value; }
        }

        /// <summary>
        /// Va1FrequencyDoub is the only frequency wrapper here. Setting it to 0.0 makes SignalError
        /// pass over any Va1_Phase error, while ErrorString still lists that error.
        /// </summary>
        public double Va1FrequencyDoub
        {
            get { return Va1_Frequency.Value; }
            set { Va1_Frequency.Value = value; }
        }
    }
}
