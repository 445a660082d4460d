/*
 * Keeps the per-tap impedance results of a transformer test in a DataTable whose rows mirror
 * Transformer_UK_Result objects. For each group of three rows it computes the impedance as a
 * percentage of base impedance and its deviation from nominal. Rows are added from result objects,
 * and grid edits are pushed back into the object held in each row's colObject cell. XML save and
 * load both pass through those objects, so the table is rebuilt from file. A second class holds
 * continuity tap-changer settings with the same clone, error, dispose and XML pattern.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_UK : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Builds one table row from a result. The colObject cell keeps the result object
            /// itself, so later edits, calculations and XML output can reach it.
            /// DataRowCollection.InsertAt appends when pos is past the last row and throws when pos
            /// is negative; LoadXml passes 0, 1, 2… to keep file order.
            /// </summary>
            public void Trans_Uk_Add(Transformer_UK_Result data, int pos)
            {
                DataRow newrow = dt_Trans_UK.NewRow();
                newrow[colTransUKDataTable.colTapNo.ToString()] = data.TapNo;
                newrow[colTransUKDataTable.colPhase.ToString()] = data.Phase;
                newrow[colTransUKDataTable.colFrequency.ToString()] = data.Frequency;
                newrow[colTransUKDataTable.colUkNom.ToString()] = data.UkNom;
                newrow[colTransUKDataTable.colBasePower.ToString()] = data.BasePower;
                newrow[colTransUKDataTable.colBaseVoltage.ToString()] = data.BaseVoltage;
                newrow[colTransUKDataTable.colIact.ToString()] = data.Iact;
                newrow[colTransUKDataTable.colVmeas.ToString()] = data.Vmeas;
                newrow[colTransUKDataTable.colVPhase.ToString()] = data.Vphase;
                newrow[colTransUKDataTable.colRk.ToString()] = data.Rk;
                newrow[colTransUKDataTable.colXk.ToString()] = data.Xk;
                newrow[colTransUKDataTable.colZk.ToString()] = data.Zk;
                newrow[colTransUKDataTable.colUkcalcPh.ToString()] = data.UkcalcPh;
                newrow[colTransUKDataTable.colUkcalc.ToString()] = data.Ukcalc;
                newrow[colTransUKDataTable.colUkcalcref.ToString()] = data.Ukcalcref;
                newrow[colTransUKDataTable.colUkdev.ToString()] = data.Ukdev;

                // TapNo and NextTap are the plain values that SavePrimitivesOfDataTable copies
                // back into the result; the other cells are later read as Content objects.
                newrow[colTransUKDataTable.colNextTap.ToString()] = data.NextTap;
                newrow[colTransUKDataTable.colObject.ToString()] = data;

                dt_Trans_UK.Rows.InsertAt(newrow, pos);
            }
            /// <summary>
            /// Pushes a grid edit in row rowIndex back into that row's result object. Only column
            /// 0, the tap-number column, triggers the lookup: the tap string is found in
            /// TestObject.TapNoList, and the base voltage is taken from TapVoltagList at the same
            /// index. So the two lists must be parallel and the tap must be present.
            /// </summary>
            public void SavePrimitivesOfDataTable(int rowIndex, int columnIndex)
            {
                DataRow row = dt_Trans_UK.Rows[rowIndex];
                if (columnIndex == 0)
                {
                    string strTapNo = row[colTransUKDataTable.colTapNo.ToString()].ToString();
                    // IndexOf matches the whole string; for example, tap "5" at list position 4
                    // takes TapVoltagList[4], parsed by double.Parse under the current culture.
                    int index = TestObject.TapNoList.IndexOf(strTapNo);

                    (row[colTransUKDataTable.colBaseVoltage.ToString()] as Content).Value = double.Parse(TestObject.TapVoltagList[index]);
                }
                Transformer_UK_Result data = row[colTransUKDataTable.colObject.ToString()] as Transformer_UK_Result;
                data.TapNo = row[colTransUKDataTable.colTapNo.ToString()].ToString();
                // Enum.Parse is case-sensitive here and throws on text that is not a TransNextTap
                // member name.
                data.NextTap = (TransNextTap)Enum.Parse(typeof(TransNextTap), row[colTransUKDataTable.colNextTap.ToString()].ToString());
            }
            /// <summary>
            /// Empties this object's warning list, then each Content member's list; the member set
            /// matches GetErrors and Dispose, so a new Content member belongs in all three.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings.Clear();
                StateTime.ClearErrors();
                Vtest.ClearErrors();
                Iact.ClearErrors();
                Vmeas.ClearErrors();
                Vphase.ClearErrors();
                Rk.ClearErrors();
                Xk.ClearErrors();
                Zk.ClearErrors();
                UkcalcPh.ClearErrors();
                Ukcalc.ClearErrors();
                Ukdev.ClearErrors();
                InsertTapMode.ClearErrors();
            }
            /// <summary>
            /// Delegates to the Transformer_UK copy constructor; the return type is object as
            /// ICloneable requires.
            /// </summary>
            public object Clone()
            {
                return new Transformer_UK(this);
            }
            /// <summary>
            /// Drops the XRio, hardware and global-setting references without disposing them, then
            /// disposes and nulls each Content member. Every call is null-conditional, so a second
            /// Dispose does nothing further. The empty catch means a failure partway leaves later
            /// members untouched. Afterwards GetErrors, GetXml and the calculations dereference
            /// nulled members and throw.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    StateTime?.Dispose();
                    StateTime = null;
                    Vtest?.Dispose();
                    Vtest = null;
                    Iact?.Dispose();
                    Iact = null;
                    Vmeas?.Dispose();
                    Vmeas = null;
                    Vphase?.Dispose();
                    Vphase = null;
                    Rk?.Dispose();
                    Rk = null;
                    Xk?.Dispose();
                    Xk = null;
                    Zk?.Dispose();
                    Zk = null;
                    UkcalcPh?.Dispose();
                    UkcalcPh = null;
                    Ukcalc?.Dispose();
                    Ukcalc = null;
                    Ukdev?.Dispose();
                    Ukdev = null;
                    InsertTapMode?.Dispose();
                    InsertTapMode = null;
                }
                catch
                {
                }
            }
            /// <summary>
            /// Returns a new list with this object's warnings first, then each member's in fixed
            /// order. Adding to or removing from it leaves the stored lists unchanged.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> R = new List<ErrorWarning>(ErrorWarnings);
                R.AddRange(StateTime.GetErrors());
                R.AddRange(Vtest.GetErrors());
                R.AddRange(Iact.GetErrors());
                R.AddRange(Vmeas.GetErrors());
                R.AddRange(Vphase.GetErrors());
                R.AddRange(Rk.GetErrors());
                R.AddRange(Xk.GetErrors());
                R.AddRange(Zk.GetErrors());
                R.AddRange(UkcalcPh.GetErrors());
                R.AddRange(Ukcalc.GetErrors());
                R.AddRange(Ukdev.GetErrors());
                R.AddRange(InsertTapMode.GetErrors());
                return R;
            }
            /// <summary>
            /// Writes a UKPercent element with one wrapper per Content member, then the plain
            /// values and a dt_Trans_UK element holding each row result's XML in row order.
            /// forReport reaches every member and row result except InsertTapMode. The element
            /// names are exactly the cases LoadXml switches on, so renaming one side breaks
            /// reloading.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement result = new XElement(XName.Get("UKPercent"));
                result.Add(new XElement(XName.Get("StateTime"), StateTime.GetXml(forReport)));
                result.Add(new XElement(XName.Get("Vtest"), Vtest.GetXml(forReport)));
                result.Add(new XElement(XName.Get("Iact"), Iact.GetXml(forReport)));
                result.Add(new XElement(XName.Get("Vmeas"), Vmeas.GetXml(forReport)));
                result.Add(new XElement(XName.Get("Vphase"), Vphase.GetXml(forReport)));

                result.Add(new XElement(XName.Get("Rk"), Rk.GetXml(forReport)));
                result.Add(new XElement(XName.Get("Xk"), Xk.GetXml(forReport)));
                result.Add(new XElement(XName.Get("Zk"), Zk.GetXml(forReport)));
                result.Add(new XElement(XName.Get("UkcalcPh"), UkcalcPh.GetXml(forReport)));
                result.Add(new XElement(XName.Get("Ukcalc"), Ukcalc.GetXml(forReport)));
                result.Add(new XElement(XName.Get("Ukdev"), Ukdev.GetXml(forReport)));
                // XElement writes doubles and bools as XML-standard text and the Direction enum as
                // its member name, which LoadXml reads back with Enum.Parse.
                result.Add(new XElement(XName.Get("Ukcalcref"), Ukcalcref));
                result.Add(new XElement(XName.Get("Temperature"), Temperature));
                result.Add(new XElement(XName.Get("SelectedRowIndexOfTable"), SelectedRowIndexOfTable));
                result.Add(new XElement(XName.Get("InsertTapMode"), InsertTapMode.GetXml()));
                result.Add(new XElement(XName.Get("Direction"), Direction));
                result.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                // A row whose colObject cell holds no Transformer_UK_Result makes the as-cast null
                // and this call throw, so every row must come through Trans_Uk_Add.
                result.Add(new XElement(XName.Get("dt_Trans_UK"), dt_Trans_UK.Rows.Cast<DataRow>().Select(r => (r[colTransUKDataTable.colObject.ToString()] as Transformer_UK_Result).GetXml(forReport))));
                return result;
            }
            /// <summary>
            /// Reads back what GetXml writes. Children are handled by name in document order, and
            /// an unknown name only adds a warning. Any exception ends the walk and adds one
            /// Invalid element warning: values read before it stay set, later ones keep their old
            /// values. A null argument also lands in the catch, through xElement.Name, giving a
            /// warning with empty name and path.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string class_name = "UKPercent";
                try
                {
                    // The string converts implicitly to an XName with no namespace, so a
                    // namespaced UKPercent root does not match.
                    if (xElement.Name == class_name)
                    {
                        // Each sibling node is cast to XElement, so a text or comment node between
                        // children throws and ends loading through the catch.
                        for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        {
                            switch (element.Name.LocalName)
                            {
                                case "StateTime":
                                    // Content members parse the wrapper element itself, whereas
                                    // InsertTapMode below is handed the wrapper's first child.
                                    StateTime.LoadXmlParse(element);
                                    break;
                                case "Vtest":
                                    Vtest.LoadXmlParse(element);
                                    break;
                                case "Iact":
                                    Iact.LoadXmlParse(element);
                                    break;
                                case "Vmeas":
                                    Vmeas.LoadXmlParse(element);
                                    break;
                                case "Vphase":
                                    Vphase.LoadXmlParse(element);
                                    break;
                                case "Rk":
                                    Rk.LoadXmlParse(element);
                                    break;
                                case "Xk":
                                    Xk.LoadXmlParse(element);
                                    break;
                                case "Zk":
                                    Zk.LoadXmlParse(element);
                                    break;
                                case "UkcalcPh":
                                    UkcalcPh.LoadXmlParse(element);
                                    break;
                                case "Ukcalc":
                                    Ukcalc.LoadXmlParse(element);
                                    break;
                                case "Ukdev":
                                    Ukdev.LoadXmlParse(element);
                                    break;
                                case "Ukcalcref":
                                    Ukcalcref = Utilities.ParseDouble(element, class_name, ErrorWarnings);
                                    break;
                                case "Temperature":
                                    Temperature = Utilities.ParseBool(element, class_name, ErrorWarnings);
                                    break;
                                case "SelectedRowIndexOfTable":
                                    // The value is read as a double and cast to int, which drops
                                    // any fraction, so 2.7 gives 2.
                                    SelectedRowIndexOfTable = (int)Utilities.ParseDouble(element, class_name, ErrorWarnings);
                                    break;
                                case "InsertTapMode":
                                    InsertTapMode.LoadXml((XElement)element.FirstNode);
                                    break;
                                case "Direction":
                                    Direction = (TTRDirection)Enum.Parse(typeof(TTRDirection), element.Value);
                                    break;
                                case "dt_Trans_UK":
                                    // The current rows go to Utilities.DisposeClear before the
                                    // file's results are inserted, so loading replaces the table
                                    // instead of appending.
                                    Utilities.DisposeClear(dt_Trans_UK.Rows);
                                    List<XElement> ResultList = element.Elements(XName.Get("Result")).ToList();
                                    for (int i = 0; i < ResultList.Count; i++)
                                    {
                                        // Each result is built with this object's XRio, hardware,
                                        // setting and test-object references, PhaseA and an empty
                                        // string, then filled by its own LoadXml. Only children
                                        // named Result are read.
                                        Transformer_UK_Result res = new Transformer_UK_Result(XRioData, HardwareData, GlobalSetting, TestObject, TransPhase.PhaseA, "");
                                        res.LoadXml(ResultList[i]);
                                        Trans_Uk_Add(res, i);
                                    }
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(element, class_name, ErrorWarnings);
                                    break;
                                default:
                                    // Loading continues with the next sibling after this warning.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", class_name, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", class_name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", class_name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }

            /// <summary>
            /// Fills colUkcalcref and colUkdev for every row, taking rows in groups of three. The
            /// row count must be a multiple of three, otherwise Rows[i + 1] or Rows[i + 2] is out
            /// of range and the call throws. A zero UkNom or BaseVoltage does not throw; double
            /// division puts infinity or NaN in the cells.
            /// </summary>
            public void CalcUKPercent_With_TempeCorrection()        //  오차보정 temp
            {
                for (int i = 0; i < dt_Trans_UK.Rows.Count; i += 3)
                {
                    // Each deviation divides the Ukcalcref field, which after the three reference
                    // assignments holds row i + 2's value. So all three rows are measured against
                    // that row's reference; this matches each row's own reference only when the
                    // group shares base power and base voltage. After the method, Ukcalcref and
                    // Ukdev.Value hold the last row's values.
                    for (int j = 0; j < 3; j++)
                    {
                        // The three rows of a group share one impedance, the mean of their Zk
                        // values: 10, 11 and 12 give 11.
                        double n_pos = (double)(dt_Trans_UK.Rows[i][colTransUKDataTable.colZk.ToString()] as Content).Value;
                        double n_mid = (double)(dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colZk.ToString()] as Content).Value;
                        double n_nag = (double)(dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colZk.ToString()] as Content).Value;

                        // Each row's reference is mean Zk × CorrectionFactorTemp × BasePower /
                        // BaseVoltage² × 100, the impedance as a percentage of BaseVoltage² /
                        // BasePower. Example: mean 11, factor 1, base power 1,000,000, base
                        // voltage 10,000 give 11 × 1 × 0.01 × 100 = 11. Deviation is (reference /
                        // UkNom − 1) × 100, so UkNom 10 gives 10.
                        double n_zk = (n_pos + n_mid + n_nag) / 3;

                        (dt_Trans_UK.Rows[i][colTransUKDataTable.colUkcalcref.ToString()] as Content).Value = Ukcalcref = n_zk * TestObject.CorrectionFactorTemp.Value * ((double)(dt_Trans_UK.Rows[i][colTransUKDataTable.colBasePower.ToString()] as Content).Value / Math.Pow((double)(dt_Trans_UK.Rows[i][colTransUKDataTable.colBaseVoltage.ToString()] as Content).Value, 2)) * 100;
                        (dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colUkcalcref.ToString()] as Content).Value = Ukcalcref = n_zk * TestObject.CorrectionFactorTemp.Value * ((double)(dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colBasePower.ToString()] as Content).Value / Math.Pow((double)(dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colBaseVoltage.ToString()] as Content).Value, 2)) * 100;
                        (dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colUkcalcref.ToString()] as Content).Value = Ukcalcref = n_zk * TestObject.CorrectionFactorTemp.Value * ((double)(dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colBasePower.ToString()] as Content).Value / Math.Pow((double)(dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colBaseVoltage.ToString()] as Content).Value, 2)) * 100;

                        (dt_Trans_UK.Rows[i][colTransUKDataTable.colUkdev.ToString()] as Content).Value = Ukdev.Value = (((double)Ukcalcref / (double)(dt_Trans_UK.Rows[i][colTransUKDataTable.colUkNom.ToString()] as Content).Value) - 1) * 100;
                        (dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colUkdev.ToString()] as Content).Value = Ukdev.Value = (((double)Ukcalcref / (double)(dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colUkNom.ToString()] as Content).Value) - 1) * 100;
                        (dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colUkdev.ToString()] as Content).Value = Ukdev.Value = (((double)Ukcalcref / (double)(dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colUkNom.ToString()] as Content).Value) - 1) * 100;
                    }
                }
            }
            /// <summary>
            /// Same grouping, mean and formula as CalcUKPercent_With_TempeCorrection but without
            /// CorrectionFactorTemp. The running value is carried in Ukcalc.Value rather than the
            /// Ukcalcref field, while the cell written is still colUkcalcref. Mean Zk 11, base
            /// power 1,000,000 and base voltage 10,000 give 11 per row, and UkNom 10 gives
            /// deviation 10.
            /// </summary>
            public void CalcUKPercent_Without_TempeCorrection()     //  오차보정 temp x
            {
                for (int i = 0; i < dt_Trans_UK.Rows.Count; i += 3)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        double n_pos = (double)(dt_Trans_UK.Rows[i][colTransUKDataTable.colZk.ToString()] as Content).Value;
                        double n_mid = (double)(dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colZk.ToString()] as Content).Value;
                        double n_nag = (double)(dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colZk.ToString()] as Content).Value;

                        // Every deviation in a group divides Ukcalc.Value, which holds row i + 2's
                        // reference after the three assignments; afterwards Ukcalc.Value and
                        // Ukdev.Value hold the last row's values.
                        double n_zk = (n_pos + n_mid + n_nag) / 3;

                        (dt_Trans_UK.Rows[i][colTransUKDataTable.colUkcalcref.ToString()] as Content).Value = Ukcalc.Value = n_zk * ((double)(dt_Trans_UK.Rows[i][colTransUKDataTable.colBasePower.ToString()] as Content).Value / Math.Pow((double)(dt_Trans_UK.Rows[i][colTransUKDataTable.colBaseVoltage.ToString()] as Content).Value, 2)) * 100;
                        (dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colUkcalcref.ToString()] as Content).Value = Ukcalc.Value = n_zk * ((double)(dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colBasePower.ToString()] as Content).Value / Math.Pow((double)(dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colBaseVoltage.ToString()] as Content).Value, 2)) * 100;
                        (dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colUkcalcref.ToString()] as Content).Value = Ukcalc.Value = n_zk * ((double)(dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colBasePower.ToString()] as Content).Value / Math.Pow((double)(dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colBaseVoltage.ToString()] as Content).Value, 2)) * 100;

                        (dt_Trans_UK.Rows[i][colTransUKDataTable.colUkdev.ToString()] as Content).Value = Ukdev.Value = (((double)Ukcalc.Value / (double)(dt_Trans_UK.Rows[i][colTransUKDataTable.colUkNom.ToString()] as Content).Value) - 1) * 100;
                        (dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colUkdev.ToString()] as Content).Value = Ukdev.Value = (((double)Ukcalc.Value / (double)(dt_Trans_UK.Rows[i + 1][colTransUKDataTable.colUkNom.ToString()] as Content).Value) - 1) * 100;
                        (dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colUkdev.ToString()] as Content).Value = Ukdev.Value = (((double)Ukcalc.Value / (double)(dt_Trans_UK.Rows[i + 2][colTransUKDataTable.colUkNom.ToString()] as Content).Value) - 1) * 100;
                    }
                }
            }
        }
        /// <summary>
        /// Holds continuity tap-changer test settings: test voltage, test current and state time as
        /// Content values, plus a continuity signal, a sort direction and the
        /// DontChangeHardwareSettings flag, all saved to and loaded from XML.
        /// </summary>
        public class Transformer_ContinuityTapChanger : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Starts as an empty list so LoadXml and the error methods can add to it before
            /// anything else is set.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; } = new List<ErrorWarning>();
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public Transformer_TestObject TestObject { get; set; }
            public Trans_Continuity_Signal Continuity_Signal { get; set; }
            public SortDirection SortDirection { get; set; }
            public Content VTest { get; set; }
            public Content ITest { get; set; }
            public Content StateTime { get; set; }
            public bool DontChangeHardwareSettings { get; set; }

            /// <summary>
            /// Sets defaults of Voltage signal, upward sort and flag off. GlobalSetting and
            /// XRioData are assigned before the Contents are built because each Content constructor
            /// is handed them.
            /// </summary>
            public Transformer_ContinuityTapChanger (XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Transformer_TestObject testObject)
            {
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;
                TestObject = testObject;
                
                Continuity_Signal = Trans_Continuity_Signal.Voltage;
                SortDirection = SortDirection.Up;

                VTest = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 50, Constants.DoubleMax, 0, false);
                ITest = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.5, Constants.DoubleMax, 0, false);
                StateTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, Constants.DoubleMax, 0.001, false);
                DontChangeHardwareSettings = false;
            }
            /// <summary>
            /// ErrorWarnings goes through Utilities.Clone and TestObject through its own Clone,
            /// while XRioData, HardwareData and GlobalSetting stay the same references as in other.
            /// VTest, ITest and StateTime have no initializer and start null, so the Dispose calls
            /// before the clones do nothing. other.TestObject must not be null.
            /// </summary>
            public Transformer_ContinuityTapChanger(Transformer_ContinuityTapChanger other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                TestObject = (Transformer_TestObject)other.TestObject.Clone();
                Continuity_Signal = other.Continuity_Signal;
                SortDirection = other.SortDirection;

                VTest?.Dispose(); VTest = other.VTest.Clone();
                ITest?.Dispose(); ITest = other.ITest.Clone();
                StateTime?.Dispose(); StateTime = other.StateTime.Clone();
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }
            /// <summary>
            /// Every call is null-conditional, so this also runs after Dispose.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
                VTest?.ClearErrors();
                ITest?.ClearErrors();
                StateTime?.ClearErrors();
            }
            public object Clone()
            {
                return new Transformer_ContinuityTapChanger(this);
            }
            /// <summary>
            /// Shared references are only dropped, Contents are disposed and nulled, and a second
            /// call does nothing further.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    VTest?.Dispose(); VTest = null;
                    ITest?.Dispose(); ITest = null;
                    StateTime?.Dispose(); StateTime = null;
                }
                catch { }
            }
            /// <summary>
            /// Own warnings first, then VTest, ITest and StateTime; all three must be non-null, so
            /// this cannot run after Dispose.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> R = new List<ErrorWarning>(ErrorWarnings);
                R.AddRange(VTest.GetErrors());
                R.AddRange(ITest.GetErrors());
                R.AddRange(StateTime.GetErrors());
                return R;
            }
            /// <summary>
            /// The two enums are written as member names, which LoadXml turns back with Enum.Parse.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement result = new XElement(XName.Get("ContinuityTapChanger"));
                result.Add(new XElement(XName.Get("VTest"), VTest.GetXml(forReport)));
                result.Add(new XElement(XName.Get("ITest"), ITest.GetXml(forReport)));
                result.Add(new XElement(XName.Get("StateTime"), StateTime.GetXml(forReport)));
                result.Add(new XElement(XName.Get("Continuity_Signal"), Continuity_Signal));
                result.Add(new XElement(XName.Get("SortDirection"), SortDirection));
                result.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                return result;
            }
            /// <summary>
            /// Same reading rules as Transformer_UK.LoadXml: the root must be ContinuityTapChanger,
            /// and unknown names only warn. Any exception, such as a bad enum name, a non-element
            /// child node or a null argument, stops the walk with one Invalid element warning and
            /// keeps the values read so far.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string class_name = "ContinuityTapChanger";
                try
                {
                    if (xElement.Name == class_name)
                    {
                        for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        {
                            switch (element.Name.LocalName)
                            {
                                case "VTest":
                                    VTest.LoadXmlParse(element);
                                    break;
                                case "ITest":
                                    ITest.LoadXmlParse(element);
                                    break;
                                case "StateTime":
                                    StateTime.LoadXmlParse(element);
                                    break;
                                case "Continuity_Signal":
                                    Continuity_Signal = (Trans_Continuity_Signal)Enum.Parse(typeof(Trans_Continuity_Signal), element.Value);
                                    break;
                                case "SortDirection":
                                    SortDirection = (SortDirection)Enum.Parse(typeof(SortDirection), element.Value);
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(element, class_name, ErrorWarnings);
                                    break;
                                default:
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", class_name, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", class_name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", class_name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
        }
    }
}
