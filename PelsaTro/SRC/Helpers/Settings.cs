// Helpers/Settings.cs
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace PelsaTro.SRC.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Every accessor goes through this property, which fetches CrossSettings.Current on each
        /// use instead of caching it.
        /// </summary>
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        #region Setting Constants

        /// <summary>
        /// Each key is the name a value is persisted under; renaming one makes later reads miss the
        /// stored entry and return the default, and two properties sharing a key would overwrite
        /// each other.
        /// </summary>
        private const string IPSettingsKey = "ip";
        /// <summary>
        /// A default is only returned by reads while nothing is stored under its key; it is never
        /// written, so changing it alters what every install without a stored value sees.
        /// </summary>
        private static readonly string IPSettingsDefault = "192.168.1.200";

        private const string PortSettingsKey = "port";
        /// <summary>
        /// Like the IP default, this applies until PortSettings is first assigned.
        /// </summary>
        private static readonly int portSettingsDefault = 1001;

        /// <summary>
        /// This flag and the three after it default to true, so an install with nothing stored
        /// reads them as on.
        /// </summary>
        private const string IsEnableEarthKey = "IsEnableEarth";
        private static readonly bool IsEnableEarthDefault = true;

        private const string IsEnableSwitch1Key = "IsEnableSwitch1";
        private static readonly bool IsEnableSwitch1Default = true;

        private const string IsEnableSwitch2Key = "IsEnableSwitch2";
        private static readonly bool IsEnableSwitch2Default = true;

        private const string IsSmartDelayKey = "IsSmartDelay";
        private static readonly bool IsSmartDelayDefault = true;

        /// <summary>
        /// The four error-disable flags default to false and read as false until true is stored for
        /// them.
        /// </summary>
        private const string IsDisableAllErrorOtherKey = "IsDisableAllErrorOther";
        private static readonly bool IsDisableAllErrorOtherDefault = false;

        private const string IsDisableAllErrorSelfKey = "IsDisableAllErrorSelf";
        private static readonly bool IsDisableAllErrorSelfDefault = false;

        private const string IsDisableErrorThermalKey = "IsDisableErrorThermal";
        private static readonly bool IsDisableErrorThermalDefault = false;

        private const string IsDisableAllErrorOvercurrentKey = "IsDisableAllErrorOvercurrent";
        private static readonly bool IsDisableAllErrorOvercurrentDefault = false;

        /// <summary>
        /// All twelve fine and step values default to 1; up and down, and amp, phase and freq, each
        /// get their own key, so every combination is stored and changed on its own.
        /// </summary>
        private const string fineUpAmpSettingsKey = "fineUpAmp";
        private static readonly int fineUpAmpSettingsDefault = 1;

        private const string fineUpPhaseSettingsKey = "fineUpPhase";
        private static readonly int fineUpPhaseSettingsDefault = 1;

        private const string fineUpFreqSettingsKey = "fineUpFreq";
        private static readonly int fineUpFreqSettingsDefault = 1;

        private const string fineDownAmpSettingsKey = "fineDownAmp";
        private static readonly int fineDownAmpSettingsDefault = 1;

        private const string fineDownPhaseSettingsKey = "fineDownPhase";
        private static readonly int fineDownPhaseSettingsDefault = 1;

        private const string fineDownFreqSettingsKey = "fineDownFreq";
        private static readonly int fineDownFreqSettingsDefault = 1;

        private const string stepUpAmpSettingsKey = "stepUpAmp";
        private static readonly int stepUpAmpSettingsDefault = 1;

        private const string stepUpPhaseSettingsKey = "stepUpPhase";
        private static readonly int stepUpPhaseSettingsDefault = 1;

        private const string stepUpFreqSettingsKey = "stepUpFreq";
        private static readonly int stepUpFreqSettingsDefault = 1;

        private const string stepDownAmpSettingsKey = "stepDownAmp";
        private static readonly int stepDownAmpSettingsDefault = 1;

        private const string stepDownPhaseSettingsKey = "stepDownPhase";
        private static readonly int stepDownPhaseSettingsDefault = 1;

        private const string stepDownFreqSettingsKey = "stepDownFreq";
        private static readonly int stepDownFreqSettingsDefault = 1;


        /// <summary>
        /// Unlike the other numeric settings, this one defaults to 0 rather than 1.
        /// </summary>
        private const string vDCSettingsKey = "VDC";
        private static readonly int vDCSettingsDefault = 0;

        #endregion

        /// <summary>
        /// Returns the stored string, or IPSettingsDefault when none exists; the setter stores
        /// whatever string it is given with no format check, so any parsing of the address falls to
        /// the code that reads it.
        /// </summary>
        public static string IPSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(IPSettingsKey, IPSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IPSettingsKey, value);
            }
        }

        /// <summary>
        /// Each get reads the store again rather than a cached copy, so a value set here is seen by
        /// the very next read; the setter accepts any int, including values outside the port range
        /// 0 to 65535.
        /// </summary>
        public static int PortSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(PortSettingsKey, portSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(PortSettingsKey, value);
            }
        }

        /// <summary>
        /// Reads true until false is stored; once set, the value persists across restarts of the
        /// app because it lives in the settings store.
        /// </summary>
        public static bool IsEnableEarth
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsEnableEarthKey, IsEnableEarthDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsEnableEarthKey, value);
            }
        }

        /// <summary>
        /// Works the same way as IsEnableEarth under its own key, so switching one never changes
        /// the other.
        /// </summary>
        public static bool IsEnableSwitch1
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsEnableSwitch1Key, IsEnableSwitch1Default);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsEnableSwitch1Key, value);
            }
        }

        /// <summary>
        /// Independent of IsEnableSwitch1; both start as true and each keeps whatever was last
        /// stored under its key.
        /// </summary>
        public static bool IsEnableSwitch2
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsEnableSwitch2Key, IsEnableSwitch2Default);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsEnableSwitch2Key, value);
            }
        }

        /// <summary>
        /// Defaults to true like the switch flags above, and a stored false is the only thing that
        /// turns it off.
        /// </summary>
        public static bool IsSmartDelay
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsSmartDelayKey, IsSmartDelayDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsSmartDelayKey, value);
            }
        }

        /// <summary>
        /// Reads false until true is stored under its key; the four error-disable flags are
        /// separate keys, so setting one leaves the others unchanged.
        /// </summary>
        public static bool IsDisableAllErrorOther
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsDisableAllErrorOtherKey, IsDisableAllErrorOtherDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsDisableAllErrorOtherKey, value);
            }
        }

        /// <summary>
        /// Same pattern as IsDisableAllErrorOther: false unless true was stored.
        /// </summary>
        public static bool IsDisableAllErrorSelf
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsDisableAllErrorSelfKey, IsDisableAllErrorSelfDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsDisableAllErrorSelfKey, value);
            }
        }

        /// <summary>
        /// Starts as false; storing true keeps it true for later reads until false is stored again.
        /// </summary>
        public static bool IsDisableErrorThermal
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsDisableErrorThermalKey, IsDisableErrorThermalDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsDisableErrorThermalKey, value);
            }
        }

        /// <summary>
        /// Like the other error-disable flags, defaults to false and is read fresh from the store
        /// on every access.
        /// </summary>
        public static bool IsDisableAllErrorOvercurrent
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsDisableAllErrorOvercurrentKey, IsDisableAllErrorOvercurrentDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(IsDisableAllErrorOvercurrentKey, value);
            }
        }

        /// <summary>
        /// Returns 1 until a value is stored; the setter accepts any int, including zero or
        /// negatives, with no range check.
        /// </summary>
        public static int FineUpAmpSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(fineUpAmpSettingsKey, fineUpAmpSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(fineUpAmpSettingsKey, value);
            }
        }

        /// <summary>
        /// Same as FineUpAmpSettings but under the phase key, so the two are stored independently.
        /// </summary>
        public static int FineUpPhaseSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(fineUpPhaseSettingsKey, fineUpPhaseSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(fineUpPhaseSettingsKey, value);
            }
        }

        /// <summary>
        /// Same pattern for frequency: 1 until set, any int accepted.
        /// </summary>
        public static int FineUpFreqSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(fineUpFreqSettingsKey, fineUpFreqSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(fineUpFreqSettingsKey, value);
            }
        }

        /// <summary>
        /// The down values use keys separate from the up values, so setting FineUpAmpSettings to 5
        /// still leaves this at 1 until it is set too.
        /// </summary>
        public static int FineDownAmpSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(fineDownAmpSettingsKey, fineDownAmpSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(fineDownAmpSettingsKey, value);
            }
        }

        /// <summary>
        /// Reads its own key and falls back to 1 when nothing is stored there.
        /// </summary>
        public static int FineDownPhaseSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(fineDownPhaseSettingsKey, fineDownPhaseSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(fineDownPhaseSettingsKey, value);
            }
        }

        /// <summary>
        /// Reads its own key and falls back to 1 when nothing is stored there.
        /// </summary>
        public static int FineDownFreqSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(fineDownFreqSettingsKey, fineDownFreqSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(fineDownFreqSettingsKey, value);
            }
        }

        /// <summary>
        /// Step values are separate keys from the fine values, so storing 10 here leaves
        /// FineUpAmpSettings unchanged.
        /// </summary>
        public static int StepUpAmpSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(stepUpAmpSettingsKey, stepUpAmpSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(stepUpAmpSettingsKey, value);
            }
        }

        /// <summary>
        /// Falls back to 1 until a value is stored under its key.
        /// </summary>
        public static int StepUpPhaseSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(stepUpPhaseSettingsKey, stepUpPhaseSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(stepUpPhaseSettingsKey, value);
            }
        }

        /// <summary>
        /// Falls back to 1 until a value is stored under its key.
        /// </summary>
        public static int StepUpFreqSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(stepUpFreqSettingsKey, stepUpFreqSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(stepUpFreqSettingsKey, value);
            }
        }

        /// <summary>
        /// Falls back to 1 until a value is stored; up and down step values never share a key.
        /// </summary>
        public static int StepDownAmpSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(stepDownAmpSettingsKey, stepDownAmpSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(stepDownAmpSettingsKey, value);
            }
        }

        /// <summary>
        /// Falls back to 1 until a value is stored under its key.
        /// </summary>
        public static int StepDownPhaseSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(stepDownPhaseSettingsKey, stepDownPhaseSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(stepDownPhaseSettingsKey, value);
            }
        }

        /// <summary>
        /// Falls back to 1 until a value is stored under its key.
        /// </summary>
        public static int StepDownFreqSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(stepDownFreqSettingsKey, stepDownFreqSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(stepDownFreqSettingsKey, value);
            }
        }

        /// <summary>
        /// Returns 0 until a value is stored, the only numeric setting here whose default is not 1;
        /// the setter accepts any int.
        /// </summary>
        public static int VDCSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(vDCSettingsKey, vDCSettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(vDCSettingsKey, value);
            }
        }
    }
}
