/*
 * Extends the partial _BaseFrag class with settable Content slots grouped by signal, each pairing
 * a signal name with value slots such as amplitude, phase, real and imaginary, plus a list of row
 * visibility flags. Every member is a plain auto-property with no checks or defaults, so all start
 * as null until assigned and setting one never updates another.
 */
using System;
using System.Collections.Generic;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        //ZCA Parameters
        public Content Temp_ZCA_SignalName { get; set; }
        /// <summary>
        /// Amplitude/phase and real/imaginary sit side by side as separate slots, and nothing here
        /// keeps the two forms consistent with each other.
        /// </summary>
        public Content Temp_ZCA_Amplitude { get; set; }
        public Content Temp_ZCA_Phase { get; set; }
        public Content Temp_ZCA_Real { get; set; }
        public Content Temp_ZCA_Imaginary { get; set; }

        /// <summary>
        /// These five carry only a name slot, with no value slot in this class part.
        /// </summary>
        public Content Temp_IBias_SignalName { get; set; }
        public Content Temp_IDiff_SignalName { get; set; }
        public Content Temp_ITestOvercurrent_SignalName { get; set; }
        public Content Temp_DirectionalAngle_SignalName { get; set; }
        public Content Temp_VoltageOvercurrent_SignalName { get; set; }
        /// <summary>
        /// Each knee-point entry pairs its name with an amplitude only.
        /// </summary>
        public Content Temp_KneePointVoltage_SignalName { get; set; }
        public Content Temp_KneePointVoltage_Amplitude { get; set; }
        public Content Temp_KneePointCurrent_SignalName { get; set; }
        public Content Temp_KneePointCurrent_Amplitude { get; set; }

        /// <summary>
        /// The CosPhi name/value pairs stand apart from the S1 to S3 groups below, which hold
        /// amplitude, phase, real and imaginary for the same prefixes.
        /// </summary>
        public Content Temp_S1_Bi_Cosphi_SignalName { get; set; }
        public Content Temp_S1_Bi_CosPhi { get; set; }
        public Content Temp_S2_Bi_Cosphi_SignalName { get; set; }
        public Content Temp_S2_Bi_CosPhi { get; set; }
        public Content Temp_S3_Bi_Cosphi_SignalName { get; set; }
        public Content Temp_S3_Bi_CosPhi { get; set; }
        public Content Temp_S1_Bi_SignalName { get; set; }
        public Content Temp_S1_Bi_Amplitude { get; set; }
        public Content Temp_S1_Bi_Phase { get; set; }
        public Content Temp_S1_Bi_Real { get; set; }
        public Content Temp_S1_Bi_Imaginary { get; set; }
        public Content Temp_S2_Bi_SignalName { get; set; }
        public Content Temp_S2_Bi_Amplitude { get; set; }
        public Content Temp_S2_Bi_Phase { get; set; }
        public Content Temp_S2_Bi_Real { get; set; }
        public Content Temp_S2_Bi_Imaginary { get; set; }
        public Content Temp_S3_Bi_SignalName { get; set; }
        public Content Temp_S3_Bi_Amplitude { get; set; }
        public Content Temp_S3_Bi_Phase { get; set; }
        public Content Temp_S3_Bi_Real { get; set; }
        public Content Temp_S3_Bi_Imaginary { get; set; }
        public Content Temp_Sv_Bi_SignalName { get; set; }
        public Content Temp_Sv_Bi_Amplitude { get; set; }
        public Content Temp_Sv_Bi_Phase { get; set; }
        public Content Temp_Sv_Bi_Real { get; set; }
        public Content Temp_Sv_Bi_Imaginary { get; set; }
        /// <summary>
        /// These three groups hold real and imaginary parts only, with no amplitude or phase slot.
        /// </summary>
        public Content Temp_Erms_Meter_SignalName { get; set; }
        public Content Temp_Erms_Meter_Real { get; set; }
        public Content Temp_Erms_Meter_Imaginary { get; set; }
        public Content Temp_E_Pulse_SignalName { get; set; }
        public Content Temp_E_Pulse_Real { get; set; }
        public Content Temp_E_Pulse_Imaginary { get; set; }
        public Content Temp_E_Injected_SignalName { get; set; }
        public Content Temp_E_Injected_Real { get; set; }
        public Content Temp_E_Injected_Imaginary { get; set; }

        public Content Temp_Null { get; set; }

        /// <summary>
        /// Starts null, so it must be assigned before any Add or index.
        /// </summary>
        public List<bool> RowVisibility { get; set; }

    }
}
