/*
 * Holds one set of signal values as a table of doubles with three columns (amplitude, phase and
 * frequency) and one row per channel, twelve of which are filled from a _BaseFrag. Values enter
 * through Load, either from the frag constructor or from Fill, and can be copied whole with Clone.
 * HaveError and ErrorString inspect the same table for cells that are NaN or exactly 1e16. GetXml
 * and LoadXml write the table and Bin as one brace-grouped text element and read them back. XML
 * problems are not thrown to the caller; they are gathered as warnings in ErrorWarnings, and
 * GetErrors hands out a copy of that list.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class FragInfo : System.IDisposable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// SignalCount is raised to at least 12 because Load writes fixed rows 0 to 11, so a
        /// request for 8 gives 12 and a request for 16 gives 16, with rows 12 to 15 never written
        /// by Load. Table and TableOutput are each allocated as three column arrays of SignalCount
        /// rows.
        /// </summary>
        public FragInfo(int signalCount = 12)
        {
            ErrorWarnings = new List<ErrorWarning>();
            SignalCount = signalCount < 12 ? 12 : signalCount;
            Table = new double[3][];
            TableOutput = new double[3][];
            for (int colIndex = 0; colIndex < 3; colIndex++)
            {
                Table[colIndex] = new double[SignalCount];
                TableOutput[colIndex] = new double[SignalCount];
                for (int rowIndex = 0; rowIndex < SignalCount; rowIndex++)
                {
                    Table[colIndex][rowIndex] = 0;
                    TableOutput[colIndex][rowIndex] = 0;
                }
            }
        }

        /// <summary>
        /// Chaining to this(12) allocates the table before Load writes into it, so the arrays must
        /// exist first; Bin and RampTime are then set by Load.
        /// </summary>
        public FragInfo(_BaseFrag frag) : this(12)
        {
            Load(frag);
        }

        /// <summary>
        /// The copy always has 12 rows because it chains to this(12), and the loop runs over that
        /// SignalCount, so only the first 12 rows of other are copied. The arrays are new, so
        /// editing the copy leaves other unchanged; ErrorWarnings starts empty rather than copied.
        /// </summary>
        public FragInfo(FragInfo other) : this(12)
        {
            for (int colIndex = 0; colIndex < 3; colIndex++)
            {
                for (int rowIndex = 0; rowIndex < SignalCount; rowIndex++)
                {
                    Table[colIndex][rowIndex] = other.Table[colIndex][rowIndex];
                    TableOutput[colIndex][rowIndex] = other.TableOutput[colIndex][rowIndex];
                }
            }
            Bin = other.Bin;
            RampTime = other.RampTime;
        }

        /// <summary>
        /// Table and TableOutput are sized once in the constructor, while HaveError, ErrorString
        /// and GetXml loop up to this value, so it must not be set above the arrays' length.
        /// </summary>
        public int SignalCount { get; set; }

        /// <summary>
        /// Indexed as Table[column][row]: column 0 holds amplitude, 1 phase and 2 frequency,
        /// matching both Load and the suffixes in ErrorString.
        /// </summary>
        public double[][] Table { get; set; }
        public double[][] TableOutput { get; set; }

        public int Bin { get; set; }
        public double RampTime { get; set; }
        public bool haveErrorForZ_Tracking { get; set; }

        #region IErrorWarningProvider members
        /// <summary>
        /// Stops at the first bad cell. double.IsNaN is needed because NaN == NaN is false, so the
        /// equality test alone would never catch it.
        /// </summary>
        public bool HaveError
        {
            get
            {
                for (int colIndex = 0; colIndex < Table.Length; colIndex++)
                {
                    for (int rowIndex = 0; rowIndex < SignalCount; rowIndex++)
                    {
                        if (Table[colIndex][rowIndex] == 1e16 || double.IsNaN(Table[colIndex][rowIndex]))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the same test as HaveError, scanning column by column, and returns an empty string
        /// when no cell is bad. For example, a NaN at Table[1][2] adds the name of AnalogSignals
        /// value 2 followed by "_Phase is (NaN)". Lines are joined with "\n" and there is no
        /// trailing newline.
        /// </summary>
        public string ErrorString
        {
            get
            {
                string err = "";
                for (int colIndex = 0; colIndex < Table.Length; colIndex++)
                {
                    for (int rowIndex = 0; rowIndex < SignalCount; rowIndex++)
                    {
                        if (Table[colIndex][rowIndex] == 1e16 || double.IsNaN(Table[colIndex][rowIndex]))
                        {
                            // Each bad cell adds one line, named by casting the row index to
                            // AnalogSignals.
                            err += (string.IsNullOrEmpty(err) ? "" : "\n") + ((AnalogSignals)rowIndex).ToString();
                            // The suffix comes from the column index: amplitude, phase or
                            // frequency.
                            if (colIndex == 0) err += "_Amplitude";
                            if (colIndex == 1) err += "_Phase";
                            if (colIndex == 2) err += "_Frequency";
                            err += " is (" + Table[colIndex][rowIndex].ToString() + ")";

                        }
                    }
                }
                return err;
            }
        }
        public List<ErrorWarning> ErrorWarnings
        {
            get;
            set;
        }
        #endregion IErrorWarningProvider members

        /// <summary>
        /// Rows map to fields in fixed groups of three: 0 to 2 are Va1 to Va3, 3 to 5 Vb1 to Vb3, 6
        /// to 8 Ia1 to Ia3, and 9 to 11 Ib1 to Ib3. When isRate is true every value is multiplied
        /// by rampTime_in, so an amplitude of 2.5 with rampTime_in 4 is stored as 10; otherwise the
        /// factor is 1.
        /// </summary>
        private void Load(_BaseFrag frag, bool isRate = false, double rampTime_in = 0)
        {
            Table[0][0] = frag.Va1_Amplitude.Value * (isRate ? rampTime_in : 1);
            Table[0][1] = frag.Va2_Amplitude.Value * (isRate ? rampTime_in : 1);
            Table[0][2] = frag.Va3_Amplitude.Value * (isRate ? rampTime_in : 1);

            Table[0][3] = frag.Vb1_Amplitude.Value * (isRate ? rampTime_in : 1);
            Table[0][4] = frag.Vb2_Amplitude.Value * (isRate ? rampTime_in : 1);
            Table[0][5] = frag.Vb3_Amplitude.Value * (isRate ? rampTime_in : 1);

            Table[0][6] = frag.Ia1_Amplitude.Value * (isRate ? rampTime_in : 1);
            Table[0][7] = frag.Ia2_Amplitude.Value * (isRate ? rampTime_in : 1);
            Table[0][8] = frag.Ia3_Amplitude.Value * (isRate ? rampTime_in : 1);

            Table[0][9] = frag.Ib1_Amplitude.Value * (isRate ? rampTime_in : 1);
            Table[0][10] = frag.Ib2_Amplitude.Value * (isRate ? rampTime_in : 1);
            Table[0][11] = frag.Ib3_Amplitude.Value * (isRate ? rampTime_in : 1);

            Table[1][0] = frag.Va1_Phase.Value * (isRate ? rampTime_in : 1);
            Table[1][1] = frag.Va2_Phase.Value * (isRate ? rampTime_in : 1);
            Table[1][2] = frag.Va3_Phase.Value * (isRate ? rampTime_in : 1);

            Table[1][3] = frag.Vb1_Phase.Value * (isRate ? rampTime_in : 1);
            Table[1][4] = frag.Vb2_Phase.Value * (isRate ? rampTime_in : 1);
            Table[1][5] = frag.Vb3_Phase.Value * (isRate ? rampTime_in : 1);

            Table[1][6] = frag.Ia1_Phase.Value * (isRate ? rampTime_in : 1);
            Table[1][7] = frag.Ia2_Phase.Value * (isRate ? rampTime_in : 1);
            Table[1][8] = frag.Ia3_Phase.Value * (isRate ? rampTime_in : 1);
            
            Table[1][9] = frag.Ib1_Phase.Value * (isRate ? rampTime_in : 1);
            Table[1][10] = frag.Ib2_Phase.Value * (isRate ? rampTime_in : 1);
            Table[1][11] = frag.Ib3_Phase.Value * (isRate ? rampTime_in : 1);

            Table[2][0] = frag.Va1_Frequency.Value * (isRate ? rampTime_in : 1);
            Table[2][1] = frag.Va2_Frequency.Value * (isRate ? rampTime_in : 1);
            Table[2][2] = frag.Va3_Frequency.Value * (isRate ? rampTime_in : 1);

            Table[2][3] = frag.Vb1_Frequency.Value * (isRate ? rampTime_in : 1);
            Table[2][4] = frag.Vb2_Frequency.Value * (isRate ? rampTime_in : 1);
            Table[2][5] = frag.Vb3_Frequency.Value * (isRate ? rampTime_in : 1);

            Table[2][6] = frag.Ia1_Frequency.Value * (isRate ? rampTime_in : 1);
            Table[2][7] = frag.Ia2_Frequency.Value * (isRate ? rampTime_in : 1);
            Table[2][8] = frag.Ia3_Frequency.Value * (isRate ? rampTime_in : 1);
            
            Table[2][9] = frag.Ib1_Frequency.Value * (isRate ? rampTime_in : 1);
            Table[2][10] = frag.Ib2_Frequency.Value * (isRate ? rampTime_in : 1);
            Table[2][11] = frag.Ib3_Frequency.Value * (isRate ? rampTime_in : 1);

            // Bin is 0 on both branches, so every load resets it. RampTime is taken from
            // frag.RampTime and not from the rampTime_in argument.
            int bin;
            double rampTime;
            if (frag == null)
            {
                bin = 0;
                rampTime = 0;
            }
            else
            {
                bin = 0;
                rampTime = frag.RampTime.Value;
            }
            Bin = bin;
            RampTime = rampTime;
        }

        /// <summary>
        /// Overwrites rows 0 to 11 and Bin and RampTime on an existing instance; any rows above 11
        /// and the ErrorWarnings list are left as they were.
        /// </summary>
        public void Fill(_BaseFrag frag, bool isRate = false, double rampTime = 0)
        {
            Load(frag, isRate, rampTime);
        }

        /// <summary>
        /// Builds an independent copy with its own arrays through the copy constructor.
        /// </summary>
        public FragInfo Clone()
        {
            return new FragInfo(this);
        }

        /// <summary>
        /// Only the Table reference is dropped, so any later call that reads Table, such as
        /// HaveError, ErrorString or GetXml, throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Table = null;
            }
            catch { }
        }

        #region IXmlProvider members
        /// <summary>
        /// With 12 rows the text is "{a0,...,a11}{p0,...,p11}{f0,...,f11}": commas sit only between
        /// values and the groups follow each other with no separator. Only Table and Bin are
        /// written, so RampTime and TableOutput are not part of the element.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xParameter = new XElement(XName.Get("FragInfo"));

            string sTable = "";
            for (int iCol = 0; iCol < 3; iCol++)
            {
                sTable += "{";
                for (int iRow = 0; iRow < SignalCount; iRow++)
                {
                    // The number is formatted with the invariant culture; LoadXml parses with the
                    // invariant culture too, so a file moves between machines whatever their
                    // decimal separator.
                    sTable += Table[iCol][iRow].ToString(CultureInfo.InvariantCulture) + (iRow < SignalCount - 1 ? "," : "");
                }
                sTable += "}";
            }
            xParameter.Add(new XElement(XName.Get("Table"), sTable));

            xParameter.Add(new XElement(XName.Get("Bin"), Bin));

            return xParameter;
        }
        /// <summary>
        /// Any exception is caught and reported as one "Invalid element" warning, and values parsed
        /// before the failure stay in the table. Causes include a null xElement, a child node that
        /// is not an element (the cast fails), an unparsable number, or more groups or values than
        /// Table holds.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string parentName = "FragInfo";
            try
            {
                if (xElement.Name == parentName)
                {
                    // Children are matched by name, so their order does not matter. Fields whose
                    // element is absent keep their current values.
                    for (XElement xNode = (XElement)xElement.FirstNode; xNode != null; xNode = (XElement)xNode.NextNode)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case "Table":
                                // Splitting on "{" and dropping empty entries leaves one piece per
                                // group, so "{1,2}{3,4}" becomes "1,2}" and "3,4}". The brace
                                // removal before parsing strips the trailing "}". A group's
                                // position sets the column and a value's position sets the row.
                                string[] sSignal = xNode.Value.Split(new string[] { "{" }, System.StringSplitOptions.RemoveEmptyEntries);
                                for (int iCol = 0; iCol < sSignal.Length; iCol++)
                                {
                                    string[] sParam = sSignal[iCol].Split(',');
                                    for (int iRow = 0; iRow < sParam.Length; iRow++)
                                    {
                                        Table[iCol][iRow] = double.Parse(sParam[iRow].Replace("{", "").Replace("}", "").Replace(",", ""), CultureInfo.InvariantCulture);
                                    }
                                }
                                break;
                            case "Bin":
                                Bin = int.Parse(xNode.Value);
                                break;
                            default:
                                // Unknown children do not stop the loop: they are recorded as
                                // warnings and the next sibling is read.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", parentName, xNode.Name.LocalName, Utilities.GetPath(xNode), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", parentName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", parentName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion IXmlProvider members

        #region IErrorWarningProvider
        /// <summary>
        /// The null-conditional call makes this a no-op when ErrorWarnings is null.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings?.Clear();
        }

        /// <summary>
        /// Returns a new list, so callers cannot change the stored warnings; a null ErrorWarnings
        /// yields an empty list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings ?? new List<ErrorWarning>());
        }
        #endregion IErrorWarningProvider
    }
}
