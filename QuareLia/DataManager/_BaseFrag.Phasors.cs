using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Microsoft.VisualBasic.CompilerServices;
using ZedGraph;
using System.Data;
using QuareLia.Arithmetic;
using QuareLia.Rio;

namespace QuareLia.DataManager
{
	public partial class _BaseFrag : ICloneable, IDisposable
	{
        #region Getset
        /// <summary>
        /// The frequency wrappers expose the underlying value as a plain double for binding and
        /// export. Reads and writes go straight through to the stored frequency field, with no
        /// range check.
        /// </summary>
        public double Va2FrequencyDoub
        {
            get
            {
                return Va2_Frequency.Value;
            }
            set
            {
                Va2_Frequency.Value = value;
            }
        }

        public double Va3FrequencyDoub
        {
            get
            {
                return Va3_Frequency.Value;
            }
            set
            {
                Va3_Frequency.Value = value;
            }
        }

        public double Vb1FrequencyDoub
        {
            get
            {
                return Vb1_Frequency.Value;
            }
            set
            {
                Vb1_Frequency.Value = value;
            }
        }

        public double Vb2FrequencyDoub
        {
            get
            {
                return Vb2_Frequency.Value;
            }
            set
            {
                Vb2_Frequency.Value = value;
            }
        }

        public double Vb3FrequencyDoub
        {
            get
            {
                return Vb3_Frequency.Value;
            }
            set
            {
                Vb3_Frequency.Value = value;
            }
        }

        public double Ia1FrequencyDoub
        {
            get
            {
                return Ia1_Frequency.Value;
            }
            set
            {
                Ia1_Frequency.Value = value;
            }
        }

        public double Ia2FrequencyDoub
        {
            get
            {
                return Ia2_Frequency.Value;
            }
            set
            {
                Ia2_Frequency.Value = value;
            }
        }

        public double Ia3FrequencyDoub
        {
            get
            {
                return Ia3_Frequency.Value;
            }
            set
            {
                Ia3_Frequency.Value = value;
            }
        }

        public double Ib1FrequencyDoub
        {
            get
            {
                return Ib1_Frequency.Value;
            }
            set
            {
                Ib1_Frequency.Value = value;
            }
        }

        public double Ib2FrequencyDoub
        {
            get
            {
                return Ib2_Frequency.Value;
            }
            set
            {
                Ib2_Frequency.Value = value;
            }
        }

        public double Ib3FrequencyDoub
        {
            get
            {
                return Ib3_Frequency.Value;
            }
            set
            {
                Ib3_Frequency.Value = value;
            }
        }
        #endregion
        #region Binary Outputs

        /// <summary>
        /// بیت اول باینری خروجی های تجهیز
        /// </summary>
        public Complex Bin1
		{
			get
			{
				// Each binary output is built in polar form from amplitude and phase. Bin1 to
				// Bin10 are read-only, so changes must go through the Temp_Bin amplitude and phase
				// fields.
				return new Complex(Temp_Bin1_Amplitude.Value, Temp_Bin1_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// بیت دوم باینری خروجی های تجهیز
		/// </summary>
		public Complex Bin2
		{
			get
			{
				return new Complex(Temp_Bin2_Amplitude.Value, Temp_Bin2_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// بیت سوم باینری خروجی های تجهیز
		/// </summary>
		public Complex Bin3
		{
			get
			{
				return new Complex(Temp_Bin3_Amplitude.Value, Temp_Bin3_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// بیت چهارم باینری خروجی های تجهیز
		/// </summary>
		public Complex Bin4
		{
			get
			{
				return new Complex(Temp_Bin4_Amplitude.Value, Temp_Bin4_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// بیت پنجم باینری خروجی های تجهیز
		/// </summary>
		public Complex Bin5
		{
			get
			{
				return new Complex(Temp_Bin5_Amplitude.Value, Temp_Bin5_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// بیت ششم باینری خروجی های تجهیز
		/// </summary>
		public Complex Bin6
		{
			get
			{
				return new Complex(Temp_Bin6_Amplitude.Value, Temp_Bin6_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// بیت هفتم باینری خروجی های تجهیز
		/// </summary>
		public Complex Bin7
		{
			get
			{
				return new Complex(Temp_Bin7_Amplitude.Value, Temp_Bin7_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// بیت هشتم باینری خروجی های تجهیز
		/// </summary>
		public Complex Bin8
		{
			get
			{
				return new Complex(Temp_Bin8_Amplitude.Value, Temp_Bin8_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// بیت نهم باینری خروجی های تجهیز
		/// </summary>
		public Complex Bin9
		{
			get
			{
				return new Complex(Temp_Bin9_Amplitude.Value, Temp_Bin9_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// بیت دهم باینری خروجی های تجهیز
		/// </summary>
		public Complex Bin10
		{
			get
			{
				return new Complex(Temp_Bin10_Amplitude.Value, Temp_Bin10_Phase.Value, Complex.EnumComplexType.Polar);
			}
		}

		/// <summary>
		/// آرایه ای از خروجی های باینری تجهیز
		/// </summary>
		public List<Complex> Binary
		{
			get
			{
				// The order Bin1 to Bin10 fixes each output's index in this list, so index 0 is
				// Bin1. Every read builds a new list, so adding to or editing it does not change
				// the stored outputs.
				return new List<Complex>
				{
					Bin1,
					Bin2,
					Bin3,
					Bin4,
					Bin5,
					Bin6,
					Bin7,
					Bin8,
					Bin9,
					Bin10
				};
			}
		}
		#endregion

		#region Voltage And Current

		/// <summary>
		/// مقدار ولتاژخط1فاز1 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
        /// <value>The VL1 FAZ1.</value>
		public Complex VL1Ea
		{
			get
			{
				// The getter builds a new polar Complex from amplitude and phase on every read.
				// Mutating the returned value does not write back; only assigning the property
				// does.
				return new Complex(Va1_Amplitude.Value, Va1_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				// The setter stores Magnitude and Angle separately. A value built in rectangular
				// form is therefore saved as its polar equivalent. For example, 3 + 4j is stored
				// as amplitude 5 and the matching angle.
				Va1_Amplitude.Value = value.Magnitude;
				Va1_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مقدار ولتاژخط2فاز1 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex VL2Ea
		{
			get
			{
				return new Complex(Va2_Amplitude.Value, Va2_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Va2_Amplitude.Value = value.Magnitude;
				Va2_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مقدار ولتاژخط3فاز1 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex VL3Ea
		{
			get
			{
				return new Complex(Va3_Amplitude.Value, Va3_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Va3_Amplitude.Value = value.Magnitude;
				Va3_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مقدار ولتاژخط1فاز2 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex VL1Eb
		{
			get
			{
				return new Complex(Vb1_Amplitude.Value, Vb1_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Vb1_Amplitude.Value = value.Magnitude;
				Vb1_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مقدار ولتاژخط2فاز2 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex VL2Eb
		{
			get
			{
				return new Complex(Vb2_Amplitude.Value, Vb2_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Vb2_Amplitude.Value = value.Magnitude;
				Vb2_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مقدار ولتاژخط3فاز2 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex VL3Eb
		{
			get
			{
				return new Complex(Vb3_Amplitude.Value, Vb3_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Vb3_Amplitude.Value = value.Magnitude;
				Vb3_Phase.Value = value.Angle;
			}
		}

        /// <summary>
        /// جریان خط1فاز1 را به همراه زاویه دریافت و یا تنظیم می کند
        /// </summary>
        /// <value>The I a1.</value>
        public Complex Ia1
		{
			get
			{
				// Current channels follow the same polar storage as the voltages. The Ia set maps
				// to current hardware channels 0 to 2 and the Ib set to channels 3 to 5 in the
				// hardware-gated outputs.
				return new Complex(Ia1_Amplitude.Value, Ia1_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Ia1_Amplitude.Value = value.Magnitude;
				Ia1_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// جریان خط2فاز1 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex Ia2
		{
			get
			{
				return new Complex(Ia2_Amplitude.Value, Ia2_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Ia2_Amplitude.Value = value.Magnitude;
				Ia2_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// جریان خط3فاز1 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex Ia3
		{
			get
			{
				return new Complex(Ia3_Amplitude.Value, Ia3_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Ia3_Amplitude.Value = value.Magnitude;
				Ia3_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// جریان خط1فاز2 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex Ib1
		{
			get
			{
				return new Complex(Ib1_Amplitude.Value, Ib1_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Ib1_Amplitude.Value = value.Magnitude;
				Ib1_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// جریان خط2فاز2 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex Ib2
		{
			get
			{
				return new Complex(Ib2_Amplitude.Value, Ib2_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Ib2_Amplitude.Value = value.Magnitude;
				Ib2_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// جریان خط3فاز2 را به همراه زاویه دریافت و یا تنظیم می کند
		/// </summary>
		public Complex Ib3
		{
			get
			{
				return new Complex(Ib3_Amplitude.Value, Ib3_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Ib3_Amplitude.Value = value.Magnitude;
				Ib3_Phase.Value = value.Angle;
			}
		}
      
        /// <summary>
        /// بیان دینامیکی خروجی های ولتاژی
        /// </summary>
        public Complex VL1E_H => VL1Ea * ((HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Active) ? 1 : 0);

		/// <summary>
		/// بیان دینامیکی خروجی های ولتاژی
		/// </summary>
		public Complex VL2E_H => VL2Ea * ((HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Active) ? 1 : 0);

		/// <summary>
		/// بیان دینامیکی خروجی های ولتاژی
		/// </summary>
		public Complex VL3E_H => VL3Ea * ((HardwareData.AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Active) ? 1 : 0);

        /// <summary>
        /// بیان دینامیکی خروجی های جریانی
        /// </summary>
        public Complex Ia1_H => Ia1 * ((HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[0].Active) ? 1 : 0);

		/// <summary>
		/// بیان دینامیکی خروجی های جریانی
		/// </summary>
		public Complex Ia2_H => Ia2 * ((HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[1].Active) ? 1 : 0);

		/// <summary>
		/// بیان دینامیکی خروجی های جریانی
		/// </summary>
		public Complex Ia3_H => Ia3 * ((HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[2].Active) ? 1 : 0);

		/// <summary>
		/// بیان دینامیکی خروجی های جریانی
		/// </summary>
		public Complex Ib1_H => Ib1 * ((HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[3].Active) ? 1 : 0);

		/// <summary>
		/// بیان دینامیکی خروجی های جریانی
		/// </summary>
		public Complex Ib2_H => Ib2 * ((HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[4].Active) ? 1 : 0);

		/// <summary>
		/// بیان دینامیکی خروجی های جریانی
		/// </summary>
		public Complex Ib3_H => Ib3 * ((HardwareData.AnalogOutputConfig.Current.ChannelsForSoftware[5].Active) ? 1 : 0);
		#endregion

		#region Symetric Value

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه ولتاژ خط
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex V12
		{
			get
			{
				// The symmetric and power components are stored independently of the phase values.
				// Nothing in these setters recomputes them when a phase channel changes.
				return new Complex(V12_Amplitude.Value, V12_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				V12_Amplitude.Value = value.Magnitude;
				V12_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه ولتاژ فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex V1
		{
			get
			{
				return new Complex(V1_Amplitude.Value, V1_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				V1_Amplitude.Value = value.Magnitude;
				V1_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه ولتاژ فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex V2
		{
			get
			{
				return new Complex(V2_Amplitude.Value, V2_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				// The stored phase and amplitude are read before the branch so the zero-magnitude
				// case can be judged against what is already held.
				double valueDouble = V2_Phase.Value;
				double valueDouble2 = V2_Amplitude.Value;
				// A zero-magnitude value has no meaningful angle, so in that case the stored phase
				// is never overwritten. For example, setting V2 to 0∠0 while it holds 5∠120 leaves
				// the amplitude at 0 and the phase at 120.
				if (Mathematics.IsEqual(value.Magnitude, 0.0))
				{
					// When the stored amplitude is already zero, the zero write is skipped
					// entirely, so neither field is touched.
					if (!Mathematics.IsEqual(valueDouble2, 0.0))
					{
						V2_Amplitude.Value = value.Magnitude;
					}
				}
				else
				{
					// A nonzero value writes both the magnitude and the angle, the same as the
					// other component setters.
					V2_Amplitude.Value = value.Magnitude;
					V2_Phase.Value = value.Angle;
				}
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه ولتاژ فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex V0
		{
			get
			{
				// Unlike V2, V0 overwrites the phase even when the magnitude is zero.
				return new Complex(V0_Amplitude.Value, V0_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				V0_Amplitude.Value = value.Magnitude;
				V0_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه جریان فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex I1
		{
			get
			{
				return new Complex(I1_Amplitude.Value, I1_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				I1_Amplitude.Value = value.Magnitude;
				I1_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه جریان فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex I2
		{
			get
			{
				return new Complex(I2_Amplitude.Value, I2_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				I2_Amplitude.Value = value.Magnitude;
				I2_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه جریان فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex I0
		{
			get
			{
				return new Complex(I0_Amplitude.Value, I0_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				I0_Amplitude.Value = value.Magnitude;
				I0_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه توان فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex S1
		{
			get
			{
				// The power components use the same amplitude and phase storage, so a zero
				// magnitude also resets the stored angle to whatever angle the assigned value
				// reports.
				return new Complex(S1_Amplitude.Value, S1_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				S1_Amplitude.Value = value.Magnitude;
				S1_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه توان فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex S2
		{
			get
			{
				return new Complex(S2_Amplitude.Value, S2_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				S2_Amplitude.Value = value.Magnitude;
				S2_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه توان فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex S3
		{
			get
			{
				return new Complex(S3_Amplitude.Value, S3_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				S3_Amplitude.Value = value.Magnitude;
				S3_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// مولفه های متقارن با دامنه و زاویه توان فاز
		/// حفظ شده است بهترین اندازه گیری برای سیستم های با کیفیت تغذیه پایین
		/// </summary>
		public Complex Sv
		{
			get
			{
				return new Complex(Sv_Amplitude.Value, Sv_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				Sv_Amplitude.Value = value.Magnitude;
				Sv_Phase.Value = value.Angle;
			}
		}
		#endregion

		#region Fault

		/// <summary>
		/// شماره فالت رابازیابی و یا تنظیم می کند
		/// </summary>
		public Complex ZFault
		{
			get
			{
				// Impedance is held in polar form like the voltages and currents. A
				// getter-then-setter round trip keeps magnitude and angle, but not necessarily the
				// same rectangular rounding.
				return new Complex(ZFault_Amplitude.Value, ZFault_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				ZFault_Amplitude.Value = value.Magnitude;
				ZFault_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// شماره فالت رابازیابی و یا تنظیم می کند
		/// </summary>
		public Complex DiffFault
		{
			get
			{
				// This is not a phasor. The real part carries the bias current and the imaginary
				// part carries the differential current, so the pair (IBias, Idiff) can be treated
				// as one point on the characteristic plane.
				return new Complex(IBias.Value, Idiff.Value);
			}
			set
			{
				// The setter splits the value back into real and imaginary parts. Magnitude and
				// Angle are not used here, so a polar-built value is stored as its rectangular
				// coordinates.
				IBias.Value = value.Real;
				Idiff.Value = value.Imaginary;
			}
		}

		/// <summary>
		/// شماره فالت رابازیابی و یا تنظیم می کند
		/// </summary>
		public Complex OvcFault
		{
			get
			{
				// This is not a phasor either. The real part carries the test current and the
				// imaginary part carries the nominal time, packed as one (current, time) point.
				return new Complex(ITestOvercurrent.Value, TnomOvercurrent.Value);
			}
			set
			{
				// The real part is stored into ITestOvercurrent and the imaginary part into
				// TnomOvercurrent. Swapping the order would exchange current and time.
				ITestOvercurrent.Value = value.Real;
				TnomOvercurrent.Value = value.Imaginary;
			}
		}

		/// <summary>
		/// شماره فالت رابازیابی و یا تنظیم می کند
		/// </summary>
		public Complex IFault
		{
			get
			{
				return new Complex(IFault_Amplitude.Value, IFault_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				IFault_Amplitude.Value = value.Magnitude;
				IFault_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// شماره فالت رابازیابی و یا تنظیم می کند
		/// </summary>
		public Complex VFault
		{
			get
			{
				return new Complex(VFault_Amplitude.Value, VFault_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				VFault_Amplitude.Value = value.Magnitude;
				VFault_Phase.Value = value.Angle;
			}
		}
	
		/// <summary>
		/// شماره فالت رابازیابی و یا تنظیم می کند
		/// </summary>
		public Complex ZS
		{
			get
			{
				return new Complex(ZS_Amplitude.Value, ZS_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				ZS_Amplitude.Value = value.Magnitude;
				ZS_Phase.Value = value.Angle;
			}
		}

		/// <summary>
		/// شماره فالت رابازیابی و یا تنظیم می کند
		/// </summary>
		public Complex KS
		{
			get
			{
				return new Complex(KS_Amplitude.Value, KS_Phase.Value, Complex.EnumComplexType.Polar);
			}
			set
			{
				KS_Amplitude.Value = value.Magnitude;
				KS_Phase.Value = value.Angle;
			}
		}

		#endregion


        /// <summary>
        /// Holds the relay settings container that RioData and the private setting lookups read
        /// from. It may be null, and the lookups fall back to defaults in that case.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        public Rio._Rio RioData
        {
            get
            {
                // There is no null guard on this path, so XRioData and its XRio must be assigned
                // before RioData is read. The private lookups below check XRioData first for that
                // reason.
                return XRioData.XRio.Rio;
            }
        }

        private double lineAngle
        {
            get
            {
                // Without relay data the line angle falls back to 0. Distance is not checked here,
                // so a container whose Rio has no Distance section still has to supply one.
                return (XRioData != null) ? RioData.Distance.ProtectedObject.LineAngle : 0;
            }
        }
        private Complex KL
        {
            get
            {
                // This is the only lookup that also checks Distance for null. It falls back to a
                // zero complex factor, which leaves any product with KL at zero rather than
                // throwing.
                return (XRioData != null && RioData.Distance != null) ? RioData.Distance.ProtectedObject.KL : new Complex(0, 0);
            }
        }
        private Rio.RelayTypes RelayType
        {
            get
            {
                // Without relay data the relay type falls back to RelayTypes.A. As with lineAngle,
                // Distance is dereferenced without a null check once XRioData is set.
                return (XRioData != null) ? RioData.Distance.ProtectionDevice.RelayType : Rio.RelayTypes.A;
            }
        }

        #region Export and Import

        /// <summary>
        /// مجموعه داده های متنی که از بخش شکل موج می توان وارد نمود
        /// </summary>
        /// <remarks></remarks>
        public DataTable DtblMain { get; set; }
        /// <summary>
        /// مجموعه داده هایی که نحوه عملکرد خروجی های آنالوگ برای برنامه سمت تجهیز از اینجا گرفته میشود
        /// </summary>
        /// <remarks>this is ,how did it work by ue.</remarks>
        public DataTable DtblAnalogOutputMode { get; set; }
        /// <summary>
        /// مجموعه داده هایی که کاربر درباره سطوح کیفی خروجی های تجهیز را در هر بخش اعمال می نماید
        /// </summary>
        /// <remarks>this is ,how did it work by ue.</remarks>
        public DataView DvDetail { get; set; }
        /// <summary>
        /// مجموعه داده هایی که کاربر درباره حالت های مختلف خروجی های باینری تجهیز را در هر بخش اعمال می نماید
        /// </summary>
        /// <remarks>this is ,how did it work by ue.</remarks>
        public DataView DvState { get; set; }

        #endregion

        #region Export Excel And Export image


        /// <summary>
        ///  نام ولتاژ خط1 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Va1_SignalName { get; set; }

        /// <summary>
        ///  نام ولتاژ خط2 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Va2_SignalName { get; set; }

        /// <summary>
        ///  نام ولتاژ خط3 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Va3_SignalName { get; set; }

        /// <summary>
        ///  نام ولتاژ خط1 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Vb1_SignalName { get; set; }

        /// <summary>
        ///  نام ولتاژ خط2 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Vb2_SignalName { get; set; }

        /// <summary>
        ///  نام ولتاژ خط3 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Vb3_SignalName { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط1 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Va1_Real { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط2 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Va2_Real { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط3 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Va3_Real { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط1 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Vb1_Real { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط2 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Vb2_Real { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط3 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Vb3_Real { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط1 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Va1_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط2 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Va2_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط3 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Va3_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط1 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Vb1_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط2 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Vb2_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط3 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Vb3_Imaginary { get; set; }

        /// <summary>
        ///  نام جریان خط1 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ia1_SignalName { get; set; }

        /// <summary>
        ///  نام جریان خط2 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ia2_SignalName { get; set; }

        /// <summary>
        ///  نام جریان خط3 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ia3_SignalName { get; set; }

        /// <summary>
        ///  نام جریان خط1 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ib1_SignalName { get; set; }

        /// <summary>
        ///  نام جریان خط2 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ib2_SignalName { get; set; }

        /// <summary>
        ///  نام جریان خط3 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ib3_SignalName { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط1 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ia1_Real { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط2 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ia2_Real { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط3 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ia3_Real { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط1 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ib1_Real { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط2 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ib2_Real { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط3 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ib3_Real { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط1 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ia1_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط2 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ia2_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط3 فاز1 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ia3_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط1 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ib1_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط2 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ib2_Imaginary { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط3 فاز2 در هر بخش قبل از اجرا تست
        /// </summary>
        public Content Temp_Ib3_Imaginary { get; set; }

        /// <summary>
        ///  عنوان ولتاژ خط1 فاز1 در هر بخش در حالت واقعی 
        /// </summary>
        public Content Temp_Va1_SignalName_Actual { get; set; }

        /// <summary>
        ///  عنوان ولتاژ خط2 فاز1 در هر بخش در حالت واقعی 
        /// </summary>
        public Content Temp_Va2_SignalName_Actual { get; set; }

        /// <summary>
        ///  عنوان ولتاژ خط3 فاز1 در هر بخش در حالت واقعی 
        /// </summary>
        public Content Temp_Va3_SignalName_Actual { get; set; }

        /// <summary>
        ///  عنوان ولتاژ خط1 فاز2 در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb1_SignalName_Actual { get; set; }

        /// <summary>
        ///  عنوان ولتاژ خط2 فاز2 در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb2_SignalName_Actual { get; set; }

        /// <summary>
        ///  عنوان ولتاژ خط3 فاز2 در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb3_SignalName_Actual { get; set; }

        /// <summary>
        /// مقدار ولتاژ خط1 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Va1_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار ولتاژ خط2 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Va2_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار ولتاژ خط3 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Va3_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار ولتاژ خط1 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb1_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار ولتاژ خط2 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb2_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار ولتاژ خط3 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb3_Amplitude_Actual { get; set; }

        /// <summary>
        /// فرکانس ولتاژ خط1 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Va1_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس ولتاژ خط2 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Va2_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس ولتاژ خط3 فاز1هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Va3_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس ولتاژ خط1 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb1_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس ولتاژ خط2 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb2_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس ولتاژ خط3 فاز2هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb3_Harmonic1_Actual { get; set; }

        /// <summary>
        /// زاویه ولتاژ خط1 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Va1_Phase_Actual { get; set; }

        /// <summary>
        /// زاویه ولتاژ خط2 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Va2_Phase_Actual { get; set; }

        /// <summary>
        /// زاویه ولتاژ خط3 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Va3_Phase_Actual { get; set; }

        /// <summary>
        /// زاویه ولتاژ خط1 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb1_Phase_Actual { get; set; }

        /// <summary>
        /// زاویه ولتاژ خط2 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb2_Phase_Actual { get; set; }

        /// <summary>
        /// زاویه ولتاژ خط3 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Vb3_Phase_Actual { get; set; }

        /// <summary>
        ///  بخش حقیقی ولتاژ خط1 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Va1_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط2 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Va2_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط3 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Va3_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط1 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Vb1_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط2 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Vb2_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی ولتاژ خط3 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Vb3_Real_Actual { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط1 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Va1_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط2 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Va2_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط3 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Va3_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط1 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Vb1_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط2 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Vb2_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی ولتاژ خط3 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Vb3_Imaginary_Actual { get; set; }

        /// <summary>
        /// عنوان جریان خط1 فز1 در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia1_SignalName_Actual { get; set; }

        /// <summary>
        /// عنوان جریان خط1 فز2 در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia2_SignalName_Actual { get; set; }

        /// <summary>
        /// عنوان جریان خط1 فز3 در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia3_SignalName_Actual { get; set; }

        /// <summary>
        /// عنوان جریان خط2 فاز1 در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib1_SignalName_Actual { get; set; }

        /// <summary>
        /// عنوان جریان خط2 فاز2 در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib2_SignalName_Actual { get; set; }

        /// <summary>
        /// عنوان جریان خط2 فاز3 در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib3_SignalName_Actual { get; set; }

        /// <summary>
        /// مقدار جریان خط1 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia1_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار جریان خط1 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia2_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار جریان خط1 فاز3 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia3_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار جریان خط2 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib1_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار جریان خط2 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib2_Amplitude_Actual { get; set; }

        /// <summary>
        /// مقدار جریان خط2 فاز3 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib3_Amplitude_Actual { get; set; }

        /// <summary>
        /// فرکانس جریان خط1 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia1_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس جریان خط1 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia2_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس جریان خط1 فاز3هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia3_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس جریان خط2 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib1_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس جریان خط2 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib2_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فرکانس جریان خط2 فاز3هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib3_Harmonic1_Actual { get; set; }

        /// <summary>
        /// فاز جریان خط1 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia1_Phase_Actual { get; set; }

        /// <summary>
        /// فاز جریان خط1 فاز2 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia2_Phase_Actual { get; set; }

        /// <summary>
        /// فاز جریان خط1 فاز3 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ia3_Phase_Actual { get; set; }

        /// <summary>
        /// فاز جریان خط2 فاز1 هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib1_Phase_Actual { get; set; }

        /// <summary>
        /// فاز جریان خط2 فاز2هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib2_Phase_Actual { get; set; }

        /// <summary>
        /// فاز جریان خط2 فاز3هارمونیکی در هر بخش در حالت واقعی
        /// </summary>
        public Content Temp_Ib3_Phase_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط1 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ia1_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط1 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ia2_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط1 فاز3 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ia3_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط2 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ib1_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط2 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ib2_Real_Actual { get; set; }

        /// <summary>
        /// بخش حقیقی جریان خط2 فاز3 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ib3_Real_Actual { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط1 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ia1_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط1 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ia2_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط1 فاز3 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ia3_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط2 فاز1 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ib1_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط2 فاز2 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ib2_Imaginary_Actual { get; set; }

        /// <summary>
        /// بخش مجازی جریان خط2 فاز3 در هر بخش قبل از اجرا تست در حالت واقعی
        /// </summary>
        public Content Temp_Ib3_Imaginary_Actual { get; set; }

        /// <summary>
        /// عنوان ولتاژ خط1 فاز1 فرکانس واقعی
        /// </summary>
        public Content Temp_Va1_SignalName_Current { get; set; }

        /// <summary>
        /// عنوان ولتاژ خط1 فاز2 فرکانس واقعی
        /// </summary>
        public Content Temp_Va2_SignalName_Current { get; set; }

        /// <summary>
        /// عنوان ولتاژ خط1 فاز3 فرکانس واقعی
        /// </summary>
        public Content Temp_Va3_SignalName_Current { get; set; }

        /// <summary>
        /// عنوان ولتاژ خط2 فاز1 فرکانس واقعی
        /// </summary>
        public Content Temp_Vb1_SignalName_Current { get; set; }

        /// <summary>
        /// عنوان ولتاژ خط2 فاز2 فرکانس واقعی
        /// </summary>
        public Content Temp_Vb2_SignalName_Current { get; set; }

        /// <summary>
        /// عنوان ولتاژ خط2 فاز3 فرکانس واقعی
        /// </summary>
        public Content Temp_Vb3_SignalName_Current { get; set; }

        /// <summary>
        /// مقدار ولتاژخط1فاز1 فرکانس واقعی
        /// </summary>
        public Content Temp_Va1_Amplitude_Current { get; set; }

        /// <summary>
        /// مقدار ولتاژخط1فاز2 فرکانس واقعی
        /// </summary>
        public Content Temp_Va2_Amplitude_Current { get; set; }

        /// <summary>
        /// مقدار ولتاژخط1فاز3 فرکانس واقعی
        /// </summary>
        public Content Temp_Va3_Amplitude_Current { get; set; }

        /// <summary>
        /// مقدار ولتاژخط2فاز1 فرکانس واقعی
        /// </summary>
        public Content Temp_Vb1_Amplitude_Current { get; set; }

        /// <summary>
        /// مقدار ولتاژخط2فاز2 فرکانس واقعی
        /// </summary>
        public Content Temp_Vb2_Amplitude_Current { get; set; }

        /// <summary>
        /// مقدار ولتاژخط2فاز3 فرکانس واقعی
        /// </summary>
        public Content Temp_Vb3_Amplitude_Current { get; set; }

        /// <summary>
        /// مقدار فرکانس ولتاژخط1فاز1 فرکانس واقعی
        /// </summary>
        public Content Temp_Va1_Harmonic1_Current { get; set; }

        /// <summary>
        /// مقدار فرکانس ولتاژخط1فاز2 فرکانس واقعی
        /// </summary>
        public Content Temp_Va2_Harmonic1_Current { get; set; }

        /// <summary>
        /// مقدار فرکانس ولتاژخط1فاز3 فرکانس واقعی
        /// </summary>
        public Content Temp_Va3_Harmonic1_Current { get; set; }
        #endregion
    }
}
