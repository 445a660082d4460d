/*
 * Holds one settings record of a ReportAndSettingTypes kind, together with its
 * NumberOfDecimalPlaces table and three display flags, and reads and writes it as XML. The flags
 * live in fields. Each flag setter pushes all three flags onto the NumberOfDecimalPlacesData
 * objects held in the table rows, choosing which flags apply by format type, so
 * NumberOfDecimalPlaces must be assigned before any flag is set. Load problems are gathered as
 * warnings in ErrorWarnings, and GetErrors merges them with the nested table's warnings.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class GlobalSetting : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        #region Construction and destruction
        /// <summary>
        /// Leaves NumberOfDecimalPlaces null, so the flag setters throw until it is assigned; the
        /// typed constructor below chains here and then creates it.
        /// </summary>
        public GlobalSetting()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
        }
        public GlobalSetting(ReportAndSettingTypes type)
            : this()
        {
            this.Type = type;
            // Builds the table with its default rows; the flags stay false and are not pushed to
            // the rows until a setter runs.
            this.NumberOfDecimalPlaces = new NumberOfDecimalPlaces();
        }
        /// <summary>
        /// Does not chain to the parameterless constructor, so it creates ErrorWarnings itself. The
        /// table is cloned before the flags are set, because each flag setter writes into that
        /// clone's rows; once all three setters have run, every affected row matches the source's
        /// flags.
        /// </summary>
        public GlobalSetting(GlobalSetting globalSetting)
        {
            Type = globalSetting.Type;
            this.NumberOfDecimalPlaces = globalSetting.NumberOfDecimalPlaces.Clone();
            this.IsPrimary = globalSetting.IsPrimary;
            this.IsRelative = globalSetting.IsRelative;
            this.IsCycleBased = globalSetting.IsCycleBased;
            this.ErrorWarnings = Utilities.Clone(globalSetting.ErrorWarnings);
        }
        #endregion

        #region Properties
        public NumberOfDecimalPlaces NumberOfDecimalPlaces { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public ReportAndSettingTypes Type { get; set; }

        private bool isPrimary;
        public bool IsPrimary 
        {
            get
            {
                return this.isPrimary;
            }
            set
            {
                this.isPrimary = value;
                SetPrimaryRelativeCycleBased();
            }
        }

        private bool isRelative;
        public bool IsRelative
        {
            get
            {
                return this.isRelative;
            }
            set
            {
                this.isRelative = value;
                SetPrimaryRelativeCycleBased();
            }
        }

        private bool isCycleBased;
        public bool IsCycleBased
        {
            get
            {
                return this.isCycleBased;
            }
            set
            {
                this.isCycleBased = value;
                SetPrimaryRelativeCycleBased();
            }
        }

        /// <summary>
        /// Copies the current flag fields onto the data object in each table row, reading row index
        /// i as the FormatTypes value i, so the rows must stay in enum order as
        /// NumberOfDecimalPlaces builds them. The loop stops at the smaller of
        /// typeof(FormatTypes).Count() and the row count, so a table with fewer rows is updated
        /// only as far as it reaches.
        /// </summary>
        private void SetPrimaryRelativeCycleBased()
        {
            int iCount = typeof(FormatTypes).Count();

            for (int i = 0; i < iCount; i++)
            {
                if (this.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows.Count <= i)
                {
                    break;
                }
                var data = this.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData;
                // Example: with isPrimary true, isRelative false and isCycleBased true, the
                // Impedance row gets IsPrimary true, the Voltage row gets IsPrimary true and
                // IsRelative false, the Time row gets IsRelative true, and rows such as Angle are
                // left untouched.
                switch ((FormatTypes)i)
                {
                    case FormatTypes.Impedance:
                    case FormatTypes.InverseImpedance:
                        {
                            data.IsPrimary = this.isPrimary;
                            break;
                        }
                    case FormatTypes.Voltage:
                    case FormatTypes.Current:
                    case FormatTypes.Frequency:
                    case FormatTypes.Power_S:
                    case FormatTypes.Power_P:
                    case FormatTypes.Power_Q:
                    case FormatTypes.EnergyPQ:
                    case FormatTypes.EnergyP:
                    case FormatTypes.EnergyQ:
                    case FormatTypes.VoltagePerSecond:
                    case FormatTypes.CurrentPerSecond:
                    case FormatTypes.FrequencyPerSecond:
                        {
                            data.IsPrimary = this.isPrimary;
                            data.IsRelative = this.isRelative;
                            break;
                        }
                    case FormatTypes.Time:
                    case FormatTypes.TimeInput:
                    case FormatTypes.Negative_Time:
                    case FormatTypes.Time_ms:
                        {
                            // Time rows take their IsRelative value from the cycle-based flag, not
                            // from IsRelative.
                            data.IsRelative = this.isCycleBased;
                            break;
                        }
                    // Values not listed in any case fall here and, like the long list below, keep
                    // their data unchanged.
                    default:
                        {
                            break;
                        }
                    case FormatTypes.ImpedancePercent:
                    case FormatTypes.Inductance:
                    case FormatTypes.Capacitance:
                    case FormatTypes.Current_Differential:
                    case FormatTypes.Current_Overcurrent:
                    case FormatTypes.Current_Prefault_Overcurrent:
                    case FormatTypes.Current_Prefault_IBias:
                    case FormatTypes.Angle:
                    case FormatTypes.Percent_Dev:
                    case FormatTypes.Percent_IHarmonic:
                    case FormatTypes.Percent_ForComtradeSignalScale:
                    case FormatTypes.Time_Percent:
                    case FormatTypes.Minute:
                    case FormatTypes.Flow:
                    case FormatTypes.Temperature:
                    case FormatTypes.NoUnit_Integer:
                    case FormatTypes.NoUnit_Double:
                    case FormatTypes.NoUnit_TimeMultiplier:
                    case FormatTypes.NoUnit_SIR:
                    case FormatTypes.NoUnit_PF:
                    case FormatTypes.NoUnit_Coeficient_FormDiffHarmonic:
                    case FormatTypes.NoUnit_IxfIdiff:
                    case FormatTypes.NoUnit_CustomDraw:
                    case FormatTypes.NoUnit_Slope:
                    case FormatTypes.Factor:
                    case FormatTypes.Factor_Integer:
                    case FormatTypes.Point:
                    case FormatTypes.Pixel:
                    case FormatTypes.Pulse:
                    case FormatTypes.NoTable_CustomRIO:
                    case FormatTypes.NoTable_TempXXX:
                    case FormatTypes.NoTable_Calib_Voltage_Integer:
                    case FormatTypes.NoTable_Calib_Current_Integer:
                    case FormatTypes.NoTable_Calib_Time_Integer:
                    case FormatTypes.NoTable_Calib_Current_Integer_D:
                    case FormatTypes.MicroCurrent:
                    case FormatTypes.D_MicroVoltage:
                    case FormatTypes.D_MicroCurrent:
                    case FormatTypes.NA_Unit:
                    case FormatTypes.Day:
                    case FormatTypes.Byte:
                    case FormatTypes.None:
                        {
                            break;
                        }
                }
            }
        }
        #endregion
        #region Clone
        /// <summary>
        /// Returns a separate instance whose table and warning list are cloned through the copy
        /// constructor.
        /// </summary>
        public object Clone()
        {
            return new GlobalSetting(this);
        }
        /// <summary>
        /// Writes into the existing NumberOfDecimalPlaces instance instead of replacing it, so
        /// other holders of that reference see the new values. After that Copy, the three setters
        /// re-push the flags onto the rows, overriding the flag values just copied for the types
        /// the switch covers. The warning list becomes a new list holding the same ErrorWarning
        /// objects.
        /// </summary>
        public void Copy(GlobalSetting globalSetting)
        {
            Type = globalSetting.Type;
            this.NumberOfDecimalPlaces.Copy(globalSetting.NumberOfDecimalPlaces);
            this.IsPrimary = globalSetting.IsPrimary;
            this.IsRelative = globalSetting.IsRelative;
            this.IsCycleBased = globalSetting.IsCycleBased;
            this.ErrorWarnings = new List<ErrorWarning>(globalSetting.ErrorWarnings);
        }
        #endregion
        #region Xml
        /// <summary>
        /// Writes only Type and the table, nesting the table's own NumberOfDecimalPlaces element
        /// inside a NumberOfDecimalPlaces wrapper; the three flags are not written.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get("GlobalSetting"));
            xe.Add(new XElement(XName.Get("Type"), Type));
            xe.Add(new XElement(XName.Get("NumberOfDecimalPlaces"), NumberOfDecimalPlaces.GetXml()));
            return xe;
        }
        /// <summary>
        /// Reads the shape that GetXml writes, and parses nothing if the input's text equals this
        /// instance's own GetXml output. Any exception, such as from a null xElement, a first child
        /// that is not an element, or an unknown Type name, is caught and recorded as an Invalid
        /// element warning, and children after the failing one are not read.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string struElement = "GlobalSetting";
            try
            {
                if (xElement.Name == struElement)
                {
                    if (GetXml().ToString() != xElement.ToString())
                    {
                        XElement xe = (XElement)xElement.FirstNode;

                        bool hasType = false;
                        while (xe != null)
                        {
                            switch (xe.Name.LocalName)
                            {
                                case "Type":
                                    {
                                        Type = (ReportAndSettingTypes)Enum.Parse(typeof(ReportAndSettingTypes), xe.Value);
                                        hasType = true;
                                        break;
                                    }
                                case "NumberOfDecimalPlaces":
                                    {
                                        // Passes the first child of the wrapper, so the inner
                                        // element named NumberOfDecimalPlaces is the one that
                                        // LoadXml checks.
                                        NumberOfDecimalPlaces.LoadXml((XElement)xe.FirstNode);
                                        break;
                                    }
                                default:
                                    {
                                        // Unrecognized children are recorded and skipped, and
                                        // reading continues with the next sibling.
                                        ErrorWarnings.Add(new ErrorWarning("Unknown element", struElement, xe.Name.LocalName, Utilities.GetPath(xe), ErrorWarningTypes.Warning));
                                        break;
                                    }
                            }
                            xe = (XElement)xe.NextNode;
                        }

                        // Without a Type element, Type falls back to the table's Type, which its
                        // LoadXml may just have read from its own Type child.
                        if (!hasType)
                        {
                            Type = this.NumberOfDecimalPlaces.Type;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", struElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", struElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }

        }
        #endregion
        #region IErrorWarningProvider methods
        /// <summary>
        /// Returns a new list, so a caller adding to or clearing it leaves ErrorWarnings unchanged.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(NumberOfDecimalPlaces.GetErrors());
            return errorWarnings;
        }
        public void ClearErrors()
        {
            Utilities.DisposeClear(ErrorWarnings);
            this.NumberOfDecimalPlaces.ClearErrors();
        }
        #endregion


        /// <summary>
        /// Exceptions are swallowed. Afterwards ErrorWarnings and NumberOfDecimalPlaces are null,
        /// so the flag setters, GetErrors and the XML methods throw if called again.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                NumberOfDecimalPlaces?.Dispose();
                NumberOfDecimalPlaces = null;
            }
            catch { }
        }
    }

}
