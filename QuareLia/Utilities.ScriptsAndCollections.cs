/*
 * Turns parameter formulas into Visual Basic expression text, compiles and runs such text, and
 * provides helpers for collections, DataTables, XML and directories. GenerateScipt rewrites a
 * block's formula so that each token is separated by spaces. It then either inlines referenced
 * values or replaces references to blocks listed in usedBlocks with "xxx" plus their index.
 * Evaluate hands a function body to CompileCode, which wraps it, together with the xRio scripts,
 * in the class dValuate.EvalRunTime. Evaluate then creates that class by name and calls EvaluateIt
 * on it. The remaining extensions load test results, clone lists and tables, dispose cell values
 * before clearing, write XML and copy folder trees.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Interfaces;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;
using MySystem.CodeDom.Compiler;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ZedGraph;

#pragma warning disable CA1416 // Validate platform compatibility

namespace QuareLia
{
    public static partial class Utilities
    {
        /// <summary>
        /// Maps an answer onto the enum of a parameter whose TagName uses a different vocabulary,
        /// and returns true only when it wrote a value. For example, "LINE" on a CTGROUNDING
        /// parameter becomes TOPROTECTEDOBJECT, while the same answer on any other tag returns
        /// false and changes nothing. The LINE/BUS and PROTECTEDOBJECT checks are case-sensitive.
        /// The primary, secondary and tertiary checks ignore case.
        /// </summary>
        private static bool TryCorectEnumAnswer(ParameterBlock parameter, ref string answer)
        {
            var success = false;
            // LINE and BUS are converted into CT grounding keys or PT connection keys, depending
            // on the target tag.
            if (answer == "LINE" || answer == "BUS")
            {
                //Change enum ans %CT group-grounding via %PT connection
                if (parameter.TagName == "CTGROUNDING")
                {
                    (parameter.Data as _Enumeration).EnumKey = answer == "LINE" ? "TOPROTECTEDOBJECT" : "FROMPROTECTEDOBJECT";
                    success = true;
                }
                //Change enum %PT connection via %CT group-grounding
                else if (parameter.TagName == "VTCONNECTION")
                {
                    (parameter.Data as _Enumeration).EnumKey = answer == "LINE" ? "ATPROTECTEDOBJECT" : "NOTATPROTECTEDOBJECT";
                    success = true;
                }
            }
            else if (answer == "TOPROTECTEDOBJECT" || answer == "FROMPROTECTEDOBJECT")
            {
                // This is the reverse direction of the mapping above: a CT grounding answer
                // written into a CTSTARPOINT parameter becomes LINE or BUS.
                if (parameter.TagName == "CTSTARPOINT")
                {
                    (parameter.Data as _Enumeration).EnumKey = answer == "TOPROTECTEDOBJECT" ? "LINE" : "BUS";
                    success = true;
                }
            }
            else if (answer == "ATPROTECTEDOBJECT" || answer == "NOTATPROTECTEDOBJECT")
            {
                // A PT connection answer written into a PTCONN parameter becomes LINE or BUS.
                if (parameter.TagName == "PTCONN")
                {
                    (parameter.Data as _Enumeration).EnumKey = answer == "ATPROTECTEDOBJECT" ? "LINE" : "BUS";
                    success = true;
                }
            }
            else if (answer.ToLower() == "primary")
            {
                (parameter.Data as _Enumeration).Value = 0;
                success = true;
            }
            else if (answer.ToLower() == "secondary")
            {
                (parameter.Data as _Enumeration).Value = 1;
                success = true;
            }
            else if (answer.ToLower() == "tertiary")
            {
                (parameter.Data as _Enumeration).Value = 2;
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Produces the expression text for one block. With isEnableFormula false it uses the value
        /// formula; with it true it uses the block's enable formula. The result is a literal when
        /// there is no formula, the quoted or bracketed formula when it has no references, or the
        /// formula with its references rewritten. A reference to a block at index N of usedBlocks
        /// becomes " xxxN ", so usedBlocks must list the blocks in the order that the generated
        /// code expects them.
        /// </summary>
        public static string GenerateScipt(this Block block, List<Block> usedBlocks, bool isEnableFormula = false)
        {
            var parameter = block as ParameterBlock;            
            var refList = isEnableFormula ? block.EnabledRefList : parameter.Data.ValueRefList;
            var exp = isEnableFormula ? block.EnabledFormula : parameter.Data.ValueFormula;            
            
            // TemporaryDisableFormula affects only the value formula. Blanking it sends the block
            // to the literal branch below, so its current value is used instead.
            if (!isEnableFormula && parameter.Data.TemporaryDisableFormula)
            {
                exp = "";
            }


            // The literal branch is also taken for an empty enable formula, and it still emits the
            // parameter's value.
            if (exp == "")                   //without formula
            {
                switch (parameter.Data.Type)
                {
                    case RioDataTypes.String:
                        // Strings and enum keys are wrapped in double quotes. The text inside is
                        // not escaped.
                        exp = "\"" + parameter.Data.ValueContent.SText + "\"";
                        break;
                    case RioDataTypes.Enumeration:
                        var enumeration = parameter.Data as _Enumeration;
                        exp = "\"" + enumeration.EnumKey + "\"";
                        break;
                    case RioDataTypes.Boolean:
                        // Boolean.ToString yields "True" or "False", which Visual Basic reads as
                        // boolean literals.
                        exp = parameter.Data.ValueBool.ToString();
                        break;
                    case RioDataTypes.Integer:
                    case RioDataTypes.Real:
                        double val = parameter.Data.ValueContent.Value;
                        // When the unit reads "cy", the value is divided by
                        // Constants.GlobalFrequencyForLoadXRio before it is emitted.
                        if (parameter.Data.ValueContent.Unit.ToLower() == "cy")
                        {
                            val = val / Constants.GlobalFrequencyForLoadXRio;
                        }

                        // The invariant culture keeps '.' as the decimal separator, so a value of
                        // 1.5 becomes " ( 1.5 ) " whatever the user's locale.
                        exp = " ( " + val.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ) ";
                        break;
                }
                // Any data type that is not handled leaves exp empty, so "" is returned.
                return exp;
            }

            // A value formula with no references is returned after wrapping only. An enable
            // formula with no references skips this step and goes on to the spacing code.
            if ((refList.Count == 0) && (!isEnableFormula))       //Formula Without Parameter or Enum IDs
            {
                switch (parameter.Data.Type)
                {
                    case RioDataTypes.Enumeration:
                        {
                            // Wraps an enum formula in quotes. If the formula was already quoted,
                            // the doubled quotes collapse, so "\"A\"" gives "\"\"A\"\"", which
                            // becomes "\"A\"".
                            exp = "\"" + exp + "\"";
                            exp = exp.Replace("\"\"", "\"");
                            break;
                        }
                    case RioDataTypes.Integer:
                    case RioDataTypes.Real:
                        {
                            exp = " ( " + exp + " ) ";
                            break;
                        }
                }
                return exp;
            }
            // References are split by type. Param references are resolved to values or
            // placeholders, and Enum references are resolved to key names. Any other reference
            // type is ignored.
            var pRef = new List<Reference>();
            var eRef = new List<Reference>();
            for (int l = 0; l < refList.Count; l++)
            {
                switch (refList[l].Type)
                {
                    case RioReferenceTypes.Param:
                        pRef.Add(refList[l]);
                        break;
                    case RioReferenceTypes.Enum:
                        eRef.Add(refList[l]);
                        break;
                }
            }

            // Leading and trailing spaces let a reference at the very start or end match the
            // space-delimited patterns below.
            exp = " " + exp + " ";
            // After splitting on quotes, the odd indexes hold the contents of string literals.
            // Only the even parts get operator spacing, so a="x-y" becomes a = "x-y" with the text
            // inside the literal unchanged.
            var parts = exp.Split('"');
            var spacedExp = "";
            if (parts.Length > 1)
            {
                for (int y = 0; y < parts.Length; y++)
                {
                    if (y % 2 != 1)
                    {
                        // Surrounding every operator, bracket and comma with spaces makes each
                        // identifier a token bounded by single spaces. ".contains" gets only a
                        // leading space, so the method call stays attached to its name.
                        parts[y] = parts[y].Replace("=", " = ").Replace("(", " ( ").Replace(")", " ) ").Replace("<", " < ").Replace(">", " > ").Replace(",", " , ").Replace("+", " + ").Replace("*", " * ").Replace("-", " - ").Replace("/", " / ").Replace("^", " ^ ").Replace(".contains", " .contains");
                        spacedExp = spacedExp + parts[y];
                    }
                    else
                        spacedExp = spacedExp + "\"" + parts[y] + "\"";
                }
                exp = spacedExp;
            }
            else
            {
                exp = exp.Replace("=", " = ").Replace("(", " ( ").Replace(")", " ) ").Replace("<", " < ").Replace(">", " > ").Replace(",", " , ").Replace("+", " + ").Replace("*", " * ").Replace("-", " - ").Replace("/", " / ").Replace("^", " ^ ").Replace(".contains", " .contains");
            }
            // Each Param reference is found case-insensitively as a whole space-bounded token. A
            // token that is only part of a longer identifier does not match.
            for (int p = 0; p < pRef.Count; p++)
            {
                var refe = pRef[p];
                var id = usedBlocks.IndexOf(refe.Target);
                // A target that is not in usedBlocks has its current value inlined, using the same
                // formatting as the literal branch. A null target is skipped, and its name stays
                // in the text.
                if (id == -1)
                {
                    if (refe.Target == null)
                    {
                        continue;
                    }
                    switch (refe.Target.Data.Type)
                    {
                        case RioDataTypes.String:
                            {
                                // In this pattern, p1 and p3 capture the surrounding spaces and
                                // put them back, so the neighbouring tokens stay separated after
                                // the replacement.
                                exp = new Regex(@"(?<p1>[ ])(?<p2>(?i:" + refe.Id + "))(?<p3>[ ])").Replace(exp, @"${p1}" + "\"" + refe.Target.Data.ValueContent.SText + "\"" + "${p3}");
                                break;
                            }

                        case RioDataTypes.Enumeration:
                            {
                                var enumeration = refe.Target.Data as _Enumeration;
                                exp = new Regex(@"(?<p1>[ ])(?<p2>(?i:" + refe.Id + "))(?<p3>[ ])").Replace(exp, @"${p1}" + "\"" + enumeration.EnumKey + "\"" + "${p3}");
                                break;
                            }
                        case RioDataTypes.Boolean:
                            {
                                exp = new Regex(@"(?<p1>[ ])(?<p2>(?i:" + refe.Id + "))(?<p3>[ ])").Replace(exp, @"${p1}" + refe.Target.Data.ValueBool.ToString() + "${p3}");
                                break;
                            }
                        case RioDataTypes.Integer:
                        case RioDataTypes.Real:
                            {
                                double val = refe.Target.Data.ValueContent.Value;
                                if (refe.Target.Data.ValueContent.Unit.ToLower() == "cy")
                                {
                                    val = val / Constants.GlobalFrequencyForLoadXRio;
                                }

                                exp = new Regex(@"(?<p1>[ ])(?<p2>(?i:" + refe.Id + "))(?<p3>[ ])").Replace(exp, @"${p1} ( " + val.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ) ${p3}");
                                break;
                            }
                    }
                }
                else
                {
                    // For a target at index 3 of usedBlocks, the token becomes " xxx3 ".
                    exp = Regex.Replace(exp, " " + refe.Id + " ", " xxx" + id + " ", RegexOptions.IgnoreCase);
                }
            }
            // Each Enum reference is replaced by the last dot-separated segment of its Path, in
            // quotes. For example, a Path of "A.B.LINE" gives "\"LINE\"". Split always returns at
            // least one element, so the enumId fallback is used only for an empty segment list.
            for (int e = 0; e < eRef.Count; e++)
            {
                var refe = eRef[e];
                var enumId = refe.Id;
                var Paths = refe.Path.Split('.');
                var enumName = Paths.Count() > 0 ? Paths.Last().ToString() : enumId;
                exp = new Regex(@"(?<p1>[ ])(?<p2>(?i:" + enumId + "))(?<p3>[ ])").Replace(exp, @"${p1}" + "\"" + enumName + "\"" + "${p3}");
            }
            return exp;
        }

        /// <summary>
        /// Compiles RequestFunction together with the xRio scripts and runs it. It returns the list
        /// of strings that EvaluateIt produces, and sets successfull to true only when compilation
        /// and the call both succeed. Every failure shows a message box and returns an empty list.
        /// RequestFunction must therefore return a List(Of String) for the cast to succeed.
        /// </summary>
        public static List<string> Evaluate(_XRio xRio, string RequestFunction, out bool successfull)
        {
            // A null xRio gives null scripts and no references. The scripts then concatenate as
            // empty text in the template.
            string scripts = xRio?.RioConverter.Scripts;
            var references = xRio?.RioConverter.References ?? new List<string>();
            List<String> results = new List<string>();
            var cr = CompileCode(RequestFunction, scripts, references);
            string err = "";
            // Warnings also abort the evaluation. Every error and warning is joined into one
            // message.
            if (cr.Errors.HasWarnings || cr.Errors.HasErrors)
            {
                foreach (CompilerError s in cr.Errors)
                {
                    err += "\r\n\r\n\r\n" + s.ToString();
                }
                MySystem.Windows.Forms.MessageBox.Show(err, "Error Compile Code", MySystem.Windows.Forms.MessageBoxButtons.OK, MySystem.Windows.Forms.MessageBoxIcon.Error);
                successfull = false;
                return results;
            }
            try
            {
                // The type name must match the Namespace and Class declared in the CompileCode
                // template.
                object evaluatorObj = cr.CompiledAssembly.CreateInstance("dValuate.EvalRunTime");
                results = (List<String>)evaluatorObj.GetType().GetMethod("EvaluateIt").Invoke(evaluatorObj, null);


                successfull = true;
            }
            catch (Exception ex)
            {
                MySystem.Windows.Forms.MessageBox.Show(ex.ToString());
                successfull = false;
                return results;
            }
            // The exact text "Infinity" is replaced by "INF", which is the name of the constant
            // that the template defines for positive infinity.
            for (int i = 0; i < results.Count; i++)
                if (results[i] == "Infinity")
                    results[i] = "INF";

            return results;
        }

        /// <summary>
        /// Builds one Visual Basic source text and compiles it in memory. The source consists of
        /// the imports, constants and lower-case math wrappers, followed by XrioScripts inserted
        /// verbatim as class members, followed by RequestFunction as the body of EvaluateIt.
        /// </summary>
        public static CompilerResults CompileCode(string RequestFunction, string XrioScripts, List<string> References)
        {
            // With GenerateInMemory set, no assembly file is written. The compiled assembly is
            // reached through CompiledAssembly.
            var param = new CompilerParameters { GenerateInMemory = true };
            try
            {
                // The "%GAC%" token is stripped from each reference path. Any exception while
                // adding references, including one from a null list, is swallowed, and compilation
                // continues with the references added so far.
                for (int k = 0; k < References.Count; k++)
                    param.ReferencedAssemblies.Add(References[k].Replace("%GAC%", ""));
            }
            catch { }

            // The wrappers let formulas call sqrt, pow, round and similar names directly. Two
            // round and two log overloads exist, so both the one-argument and two-argument forms
            // work.
            string xRioScript = @"Imports System
                                      Imports System.Collections.Generic
                                      Imports Microsoft.VisualBasic.Interaction
                                      Imports Microsoft.VisualBasic.Information
                                      Imports Microsoft.VisualBasic.Strings
                                      Imports Microsoft.VisualBasic
                                      Namespace dValuate
                                        Class EvalRunTime
                                            const PI=3.14159
                                            const DISABLE=false
                                            const ENABLE=true
                                            const INF=double.PositiveInfinity
                                            function abs(a as double)
                                                return Math.Abs(a)
                                            end function
                                            function acos(a as double)
                                                return Math.Acos(a)
                                            end function
                                            function asin(a as double)
                                                return Math.Asin(a)
                                            end function
                                            function atan(a as double)
                                                return Math.Atan(a)
                                            end function
                                            function atan2(a as double, b as double)
                                                return Math.Atan2(a,b)
                                            end function
                                            function Truncate(a as double)
                                                return Math.Truncate(a)
                                            end function
                                            function MAX(a as double, b as double)
                                                return Math.MAX(a,b)
                                            end function
                                            function MIN(a as double, b as double)
                                                return Math.MIN(a,b)
                                            end function
                                            function floor(a as double)
                                                return Math.floor(a)
                                            end function
                                           function cos(a as double)
                                                return Math.Cos(a)
                                            end function
                                            function sin(a as double)
                                                return Math.Sin(a)
                                            end function
                                            function tan(a as double)
                                                return Math.Tan(a)
                                            end function
                                            function Ceiling(a as double)
                                                return Math.Ceiling(a)
                                            end function
                                            function sqrt(a as double)
                                                return Math.Sqrt(a)
                                            end function
                                            function sign(a as double)
                                                return Math.Sign(a)
                                            end function
                                            function log10(a as double)
                                                return Math.Log10(a)
                                            end function
                                            function log(a as double)
                                                return Math.Log(a)
                                            end function
                                            function log(a as double, b as double)
                                                return Math.Log(a,b)
                                            end function
                                            function IEEERemainder(a as double, b as double)
                                                return Math.IEEERemainder(a,b)
                                            end function
                                            function round(a as double, b as integer)
                                                return Math.Round(a,b)
                                            end function
                                            function pow(a as double, b as double)
                                                return Math.Pow(a,b)
                                            end function
                                            function round(a as double)
                                                return Math.Round(a,0)
                                            end function
                                            function exp(a as double)
                                                return Math.Exp(a)
                                            end function
                                            function Sinh(a as double)
                                                return Math.Sinh(a)
                                            end function
                                            function Cosh(a as double)
                                                return Math.Cosh(a)
                                            end function
                                            function Tanh(a as double)
                                                return Math.Tanh(a)
                                            end function
                                            " + XrioScripts + @"
                                            Public Function EvaluateIt() As Object
                                                " + RequestFunction + @"
                                            End Function
                                        End Class
                                    End Namespace";
            // Every call writes to the same file path in the temp folder and overwrites the
            // previous source.
            File.WriteAllText(Constants.Path_Rooming_Elvotec_TempFolder + "formula.txt", xRioScript);

            CompilerResults cr = codeProvider.CompileAssemblyFromFile(param, Constants.Path_Rooming_Elvotec_TempFolder + "formula.txt");
            // If this compile throws, the exception is logged with a timestamp and cr keeps the
            // result from the earlier call.
            try
            {
                cr = codeProvider.CompileAssemblyFromFile(param, Constants.Path_Rooming_Elvotec_TempFolder + "formula.txt");
            }
            catch (Exception ex)
            {
                Utilities.Diagnostics_Print("\n\n" + System.DateTime.Now.ToString() + "\n" + ex.ToString());
            }
            // In debug mode the source file is kept for inspection; otherwise it is deleted after
            // compiling.
            if (!Constants.DebugMode && File.Exists(Constants.Path_Rooming_Elvotec_TempFolder + "formula.txt"))
                File.Delete(Constants.Path_Rooming_Elvotec_TempFolder + "formula.txt");
            return cr;
        }

        /// <summary>
        /// Replaces ResultDataList with one TestResultData per child node of the element, in
        /// document order.
        /// </summary>
        public static void LoadResultDataList(this TestInfo testInfo, XElement element)
        {
            testInfo.ResultDataList.Clear();
            foreach (XNode node in element.Nodes())
            {
                TestResultData resultData = new TestResultData();
                resultData.LoadXml(node as XElement);
                testInfo.ResultDataList.Add(resultData);
            }
        }

        /// <summary>
        /// Collects every child value that parses as a double into chunks of at most
        /// Constants.MaxLengthOfAnalogActualValue values each. Values that do not parse are
        /// skipped. With a limit of 3, seven values give chunks of 3, 3 and 1.
        /// </summary>
        public static void LoadAnalogActualValue(this TestInfo testInfo, XElement element)
        {
            testInfo.AnalogActualValue.Clear();
            double actualValue = 0d;

            foreach (XNode node in element.Nodes())
            {
                if (double.TryParse((node as XElement).Value.ToString(), out actualValue))
                {
                    // A new chunk is started when there is none yet or when the last one is full.
                    // Only the last chunk ever receives values.
                    if (testInfo.AnalogActualValue.Count == 0 ||
                        testInfo.AnalogActualValue[testInfo.AnalogActualValue.Count - 1].Count >= Constants.MaxLengthOfAnalogActualValue)
                    {
                        testInfo.AnalogActualValue.Add(new List<double>());
                    }
                    testInfo.AnalogActualValue[testInfo.AnalogActualValue.Count - 1].Add(actualValue);
                }
            }
        }

        /// <summary>
        /// Concatenates the selected strings in order. An empty source gives "".
        /// </summary>
        public static string Sum<TSource>(this IEnumerable<TSource> source, Func<TSource, string> selector)
        {
            string total = "";
            for (int i = 0; i < source.Count(); i++)
            {
                total += selector(source.ElementAt(i)).ToString();
            }
            return total;
        }

        /// <summary>
        /// Each item is copied through ICloneable.Clone, so how deep the copy goes depends on each
        /// item's Clone.
        /// </summary>
        public static List<T> Clone<T>(this List<T> listToClone) where T : ICloneable
        {
            return listToClone.Select(item => (T)item.Clone()).ToList();
        }

        /// <summary>
        /// Makes a deep copy by serialising the list with BinaryFormatter and reading it back. The
        /// list and its elements must be serialisable, otherwise Serialize throws. A null list
        /// returns null.
        /// </summary>
        public static List<T> CloneList<T>(this List<T> source)
        {
            if (source == null)
                return null;

            using (var ms = new System.IO.MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, source);
                // The stream must be rewound before it is deserialised; otherwise Deserialize
                // would start reading at the end.
                ms.Position = 0;

                return (List<T>)formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Disposes every IDisposable cell of the row at index and then removes that row. An index
        /// at or beyond Count does nothing.
        /// </summary>
        public static void DisposeRemoveAt(this DataRowCollection rows, int index)
        {
            if (rows.Count > index)
            {
                var rowItem = rows[index];
                for (int g = 0; g < rowItem.ItemArray.Length; g++)
                {
                    if (rowItem[g] is IDisposable)
                    {
                        (rowItem[g] as IDisposable).Dispose();
                    }
                }
                rows.RemoveAt(index);
            }
        }

        /// <summary>
        /// Disposes the IDisposable cell values of all rows and then clears the collection.
        /// Exceptions from Clear are swallowed, so rows can remain afterwards.
        /// </summary>
        public static void DisposeClear(this DataRowCollection rows)
        {
            if (rows.Count > 0)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    DisposeClear(rows[i]);
                }
                try
                {
                    rows.Clear();
                }
                catch { }
            }
        }

        /// <summary>
        /// Disposes the row's IDisposable cell values but leaves the row in its table.
        /// </summary>
        public static void DisposeClear(this DataRow row)
        {
            if (row.ItemArray.Length > 0)
            {
                for (int k = 0; k < row.ItemArray.Length; k++)
                {
                    if (row[k] is IDisposable)
                    {
                        (row[k] as IDisposable).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the destination's rows with copies of the given rows. The existing rows' cell
        /// values are disposed first.
        /// </summary>
        public static void CloneRows(this DataTable destination, DataRowCollection rows)
        {
            if (destination != null)
            {
                var destrows = destination.Rows;
                if (destrows != null)
                {
                    destrows.DisposeClear();
                }
            }

            for (int i = 0; i < rows.Count; i++)
            {
                var newRow = destination.NewRow();
                // Array.Clone is shallow, so the new rows reference the same cell objects as the
                // source rows. A later DisposeClear on either table disposes those objects for
                // both.
                newRow.ItemArray = rows[i].ItemArray.Clone() as object[];
                destination.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// DataTable.Clone copies only the schema. The rows are added only when withRowsData is
        /// true.
        /// </summary>
        public static DataTable Clone(this DataTable source, bool withRowsData)
        {
            var newTable = source.Clone();
            if (withRowsData)
            {
                newTable.CloneRows(source.Rows);
            }

            return newTable;
        }

        /// <summary>
        /// Disposes the item before removing it. An index out of range throws before anything is
        /// disposed.
        /// </summary>
        public static void DisposeRemoveAt<T>(this List<T> lst, int index) where T : IDisposable
        {
            lst[index].Dispose();
            lst.RemoveAt(index);
        }

        /// <summary>
        /// A null list is ignored.
        /// </summary>
        public static void DisposeClear<T>(this List<T> lst) where T : IDisposable
        {
            if (lst != null)
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    lst[i].Dispose();
                }
                lst.Clear();
            }
        }

        /// <summary>
        /// For a List&lt;DataTable&gt;, C# prefers this non-generic overload over the generic one.
        /// It disposes the cell values and clears the rows of each table, then empties the list.
        /// The tables themselves are not disposed.
        /// </summary>
        public static void DisposeClear(this List<DataTable> lst)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                lst[i].Rows.DisposeClear();
            }
            lst.Clear();
        }

        /// <summary>
        /// Flattens the nested lists into one element, so the inner list boundaries are not kept.
        /// IXmlProvider items contribute their own XML, and any other item becomes a Value element.
        /// A null list gives an empty element.
        /// </summary>
        public static XElement GetXml<T>(this List<List<T>> lst, string title)
        {
            XElement element = new XElement(XName.Get(title));
            if (lst != null)
            {
                for (int a = 0; a < lst.Count(); a++)
                {
                    for (int b = 0; b < lst[a].Count(); b++)
                    {
                        if (lst[a][b] is IXmlProvider)
                        {
                            element.Add(new XElement((lst[a][b] as IXmlProvider).GetXml()));
                        }
                        else
                        {
                            element.Add(new XElement(XName.Get("Value"), lst[a][b]));
                        }
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Each item's GetXml output becomes one child of the title element.
        /// </summary>
        public static XElement GetXml<T>(this List<T> lst, string title) where T : IXmlProvider
        {
            return new XElement(new XElement(XName.Get(title), lst.Select(result => result.GetXml())));
        }

        /// <summary>
        /// Writes each point's text as a point element. LoadXml reads the text back in the form
        /// "(x, y)".
        /// </summary>
        public static XElement GetXml(this PointPairList points, string title)
        {
            var element = new XElement(XName.Get(title));
            for (int i = 0; i < points.Count; i++)
            {
                element.Add(new XElement(XName.Get("point"), points[i]));
            }
            return element;
        }

        /// <summary>
        /// Reads points only when the element is named title and has content; only then are the
        /// existing points cleared. The parentheses are stripped and the text is split on commas,
        /// so "(1.5, 2)" gives the point (1.5, 2). A parse failure is swallowed, which leaves the
        /// points read before it in place.
        /// </summary>
        public static void LoadXml(this PointPairList points, XElement xElement, string title)
        {
            try
            {
                if (xElement.Name == title && xElement.FirstNode != null)
                {
                    points.Clear();
                    foreach (XElement child in xElement.Elements())
                    {
                        var valStr = child.Value.ToString().Replace("(", "").Replace(")", "").Split(',');
                        points.Add(new PointPair(double.Parse(valStr[0].Trim()), double.Parse(valStr[1].Trim())));
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes one row element per table row. When columnName names a cell that holds an
        /// IXmlProvider, only that cell is written. Otherwise the whole row is written through
        /// GetXml(DataRow). A non-empty columnName must be an existing column, or the row indexer
        /// throws.
        /// </summary>
        public static XElement GetXml(this DataTable dataTable, string title, string columnName)
        {
            var element = new XElement(XName.Get(title));
            if (dataTable != null)
            {
                if (dataTable.Rows != null)
                {
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(columnName) && dataTable.Rows[i][columnName] is IXmlProvider)
                        {
                            element.Add(new XElement(XName.Get("row"), new XElement(XName.Get(columnName),
                                (dataTable.Rows[i][columnName] as IXmlProvider).GetXml())));
                        }
                        else //default columns of dataTable
                        {
                            element.Add(dataTable.Rows[i].GetXml());
                        }
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Writes one child per column, named after the column. The cell is written through
        /// IXmlProvider, then through Content, and otherwise as its text. Column names must be
        /// valid XML names, or XName.Get throws.
        /// </summary>
        public static XElement GetXml(this DataRow dataRow)
        {
            var element = new XElement(XName.Get("row"));
            if (dataRow != null && dataRow.Table.Columns != null && dataRow.Table.Columns.Count > 0)
            {
                for (int i = 0; i < dataRow.Table.Columns.Count; i++)
                {
                    if (dataRow[i] is IXmlProvider)
                    {
                        element.Add(new XElement(XName.Get(dataRow.Table.Columns[i].ColumnName),
                            (dataRow[i] as IXmlProvider).GetXml()));
                    }
                    else if (dataRow[i] is Content)
                    {
                        element.Add(new XElement(XName.Get(dataRow.Table.Columns[i].ColumnName),
                            (dataRow[i] as Content).GetXml()));
                    }
                    else
                    {
                        element.Add(new XElement(XName.Get(dataRow.Table.Columns[i].ColumnName), dataRow[i].ToString()));
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Each table is nested under an element named after its TableName, so every TableName must
        /// be a valid, non-empty XML name.
        /// </summary>
        public static XElement GetXml(this List<DataTable> dataTables, string title, string columnName)
        {
            var element = new XElement(XName.Get(title));
            if (dataTables != null)
            {
                for (int a = 0; a < dataTables.Count(); a++)
                {
                    element.Add(GetXml(dataTables[a], dataTables[a].TableName, columnName));
                }
            }
            return element;
        }

        /// <summary>
        /// Copies the folder tree depth-first: the files of each folder first, then each subfolder
        /// recursively. The destination folders are created as needed. Because overwrite is false,
        /// CopyTo throws if a target file already exists.
        /// </summary>
        public static void Copy(this DirectoryInfo source, string destination)
        {
            if (!System.IO.Directory.Exists(destination))
            {
                System.IO.Directory.CreateDirectory(destination);
            }
            var listOfFiles = source.GetFiles().ToList();
            for (int i = 0; i < listOfFiles.Count; i++)
            {
                string newFilePath = System.IO.Path.Combine(destination, listOfFiles[i].Name);
                listOfFiles[i].CopyTo(newFilePath, false);
            }
            var listOfDirectory = source.GetDirectories().ToList();
            for (int i = 0; i < listOfDirectory.Count; i++)
            {
                string newDestination = System.IO.Path.Combine(destination, listOfDirectory[i].Name);
                Copy(new DirectoryInfo(listOfDirectory[i].FullName), newDestination);
            }
        }

    }
}
