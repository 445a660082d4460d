using System;
using System.Collections.Generic;
using QuareLia.DataManager;
using QuareLia.Interfaces;


namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary> Transformer Magnetic Balance Class </summary>
        public partial class Transformer_MagneticBalance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Public Properties

            /// <summary> Error/Warnings List of PSS Magnetic Balance object </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; } 

            /// <summary> XRio Data of the test </summary>
            public XRioDataContainer XRioData { get; set; }

            /// <summary> Hardware Configuration </summary>
            public HardwareConfiguration HardwareData { get; set; }

            /// <summary> Global Setting </summary>
            public GlobalSetting GlobalSetting { get; set; }

            /// <summary> PSS Magnetic Balance Test Object </summary>
            public Transformer_TestObject TestObject { get; set; }

            /// <summary> Vector Group / Turns Ratio / No Load Test </summary>
            public Transformer_VectorGroup_TurnRatio_NoLoadTest TransTTR { get; set; }

            /// <summary> Supply Direction </summary>
            public TransSupplyDirection SupplyDirection { get; set; }


            /// <summary>
            /// Tap position
            ///    [ 1.06125 ]               [  1  ]                [  0.96275  ]
            ///    [HV High Tap]---- [1.00000]---- [HF Low Tap]
            ///    [ -4.08584% ]                       3.84900%
            ///</summary>
            public double TapPosition { get; set; }


            /// <summary> Magnetic balance selection phase </summary>
            public TransMBSelectionPhase SelectionPhase { get; set; }

            /// <summary> Are the measurement results in absolute values or relative. </summary>
            public TransMBDisplayValue DisplayValue { get; set; }

            public Trans_Report Report { get; set; }

            #endregion Public Properties
            #region Result Mode
            /// <summary> V Test (V) </summary>
            public Arithmetic.Content Vtest { get; set; }

            /// <summary> State Time (sec) </summary>
            public Arithmetic.Content StateTime { get; set; }

            /// <summary> IA / 1 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_A1 { get; set; }

            /// <summary> IB / 1 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_A2 { get; set; }

            /// <summary> IC / 1 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_A3 { get; set; }

            /// <summary> IA / 2 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_A4 { get; set; }

            /// <summary> IB / 2 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_A5 { get; set; }

            /// <summary> IC / 2 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_A6 { get; set; }

            /// <summary> IA / 3 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_A7 { get; set; }

            /// <summary> IB / 3 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_A8 { get; set; }

            /// <summary> IC / 3 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_A9 { get; set; }

            /// <summary> IA / 1 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_B1 { get; set; }

            /// <summary> IB / 1 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_B2 { get; set; }

            /// <summary> IC / 1 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_B3 { get; set; }

            /// <summary> IA / 2 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_B4 { get; set; }

            /// <summary> IB / 2 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_B5 { get; set; }

            /// <summary> IC / 2 Current (uA) </summary>
            public Arithmetic.Content Trans_MB_S1_B6 { get; set; }
            #endregion
        }
    }
}
