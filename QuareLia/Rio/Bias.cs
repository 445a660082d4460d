/*
 * Holds the settings of a differential bias block: how the bias current is formed, its divider,
 * the harmonic tolerances and a list of harmonic characteristic curves. Each setting lives in a
 * RioParameterBlock child, and the typed properties read and write that child's data, so the
 * parameter objects are the only store. Curves are kept twice, in HarmChars and as child blocks,
 * and AddHarmChar, RemoveHarmChar and ClearHarmChars change both together. GetRio writes the block
 * as indented text, LoadRio reads it from an element tree, and LoadParameters reads single
 * parameter tags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;
using ZedGraph;

namespace QuareLia.Rio
{
    public class Bias : RioBlock, ICloneable, IDisposable
    {
        #region Constructors
        /// <summary>
        /// Builds the four parameters, sets defaults through the typed properties, then attaches
        /// the parameters and two default curves. The parameters are added in a fixed order because
        /// the copy constructor reads them back by position 0 to 3.
        /// </summary>
        public Bias(bool forReport)
            : base(forReport, "BIAS",
                               "Bias",
                               "Bias Block",
                                RIOBlockTypes.DIFF_BIAS,
                                XRioVersions.Universal)
        {
            #region Create Parameters
            IBiasFormulaParameter = new RioParameterBlock(forReport, "DEFBIAS",
                                                "Ibias Calculation",
                                                "Ibias calculation formula",
                                                RioDataTypes.Enumeration,
                                                -10000000000000000, 10000000000000000,
                                                true,
                                                Arithmetic.Multipliers.NoMultiplier,
                                                "",
                                                2, 4,
                                                XRioVersions.Universal);
            (IBiasFormulaParameter.Data as _Enumeration).EnumList = typeof(IBiasCalculationFormula).ToStringList();

            IBiasDividerParameter = new RioParameterBlock(forReport, "BIASDIVISOR",
                                                "Divider d",
                                                "Divider d for Ibias calculation (Ip+Is)/d",
                                                RioDataTypes.Real,
                                                -10000000000000000, 10000000000000000,
                                                true,
                                                Arithmetic.Multipliers.NoMultiplier,
                                                "",
                                                2, 4,
                                                XRioVersions.Universal);


            TolHarmonicAbsParameter = new RioParameterBlock(forReport, "TOLHARM_ABS",
                                                "Tol. abs.",
                                                "Harmonic characteristic, absolute tolerance",
                                                RioDataTypes.Real,
                                                0, 10000000000000000,
                                                 true,
                                                 Arithmetic.Multipliers.NoMultiplier,
                                                 "",
                                                2, 4,
                                                XRioVersions.Universal);

            TolHarmonicRelParameter = new RioParameterBlock(forReport, "TOLHARM_REL",
                                                "Tol. rel.",
                                                "Harmonic characteristic, relative tolerance",
                                                RioDataTypes.Real,
                                                0, 100,
                                                true,
                                                Arithmetic.Multipliers.NoMultiplier,
                                                "%",
                                                2, 0,
                                                 XRioVersions.Universal);
            #endregion

            #region Default Values
            // These setters write into the parameters created just above, so they must come after
            // them. Defaults are formula IPIS_SUM_ABS, divider 1, relative tolerance 3 % and
            // absolute tolerance 1.
            IBiasFormula = IBiasCalculationFormula.IPIS_SUM_ABS;
            IBiasDivider = 1;
            TolHarmonicRel = 3;
            TolHarmonicAbs = 1;

            HarmChars = new List<HarmonicCharacteristic>();
            // A curve with Order 2 and Delay 0.1 whose two points share x = 20 and run from y =
            // 0.3 to y = 2, forming a vertical line.
            HarmonicCharacteristic harmChar1 = new HarmonicCharacteristic(ForReport)
            {
                Order = 2,
                Delay= 0.1
            };
            harmChar1.CharacteristicTable.Add(new PointPair(20, 0.3));
            harmChar1.CharacteristicTable.Add(new PointPair(20, 2));

            // A second curve with Order 5 and Delay 0.15, vertical at x = 45 from y = 0.3 to 2.
            // Neither curve is attached until AddHarmChar below.
            HarmonicCharacteristic harmChar2 = new HarmonicCharacteristic(ForReport)
            {
                Order = 5,
                Delay = 0.15
            };
            harmChar2.CharacteristicTable.Add(new PointPair(45, 0.3));
            harmChar2.CharacteristicTable.Add(new PointPair(45, 2));
           

            #endregion

            #region Add Children
            AddChild(IBiasFormulaParameter, false);
            AddChild(IBiasDividerParameter, false);
            AddChild(TolHarmonicAbsParameter, false);
            AddChild(TolHarmonicRelParameter, false);
            AddHarmChar(harmChar1);
            AddHarmChar(harmChar2);
            #endregion
        }

        /// <summary>
        /// After base(other), the typed references are taken from this object's own ChildParameters
        /// and ChildBlocks, not from other. Parameters are taken by position, and HarmChars is
        /// rebuilt in child order; a child block that is not a HarmonicCharacteristic would enter
        /// the list as null.
        /// </summary>
        public Bias(Bias other)
            : base(other)
        {
            IBiasFormulaParameter = (RioParameterBlock)ChildParameters[0];
            IBiasDividerParameter = (RioParameterBlock)ChildParameters[1];
            TolHarmonicAbsParameter = (RioParameterBlock)ChildParameters[2];
            TolHarmonicRelParameter = (RioParameterBlock)ChildParameters[3];
            HarmChars = new List<HarmonicCharacteristic>();
            for (int i = 0; i < ChildBlocks.Count; i++)
                HarmChars.Add(ChildBlocks[i] as HarmonicCharacteristic);
        }
        #region Destructors

        ~Bias()
        {
        }
        #endregion
        #endregion


        #region Parameters
        public RioParameterBlock IBiasFormulaParameter { get; set; }

        public RioParameterBlock IBiasDividerParameter { get; set; }

        public RioParameterBlock TolHarmonicAbsParameter { get; set; }

        public RioParameterBlock TolHarmonicRelParameter { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// The getter casts the stored integer to the enum, so an integer outside the defined
        /// values comes back as an unnamed enum value rather than failing.
        /// </summary>
        public IBiasCalculationFormula IBiasFormula
        {
            get { return (IBiasCalculationFormula)(IBiasFormulaParameter.Data as _Enumeration).Value; }
            set { (IBiasFormulaParameter.Data as _Enumeration).Value = (int)value; }
        }

        public double IBiasDivider
        {
            get { return (IBiasDividerParameter.Data.Value as Content).Value; }
            set { (IBiasDividerParameter.Data.Value as Content).Value = value; }
        }


        public double TolHarmonicAbs
        {
            get { return (TolHarmonicAbsParameter.Data.Value as Content).Value; }
            set { (TolHarmonicAbsParameter.Data.Value as Content).Value = value; }
        }

        public double TolHarmonicRel
        {
            get { return (TolHarmonicRelParameter.Data.Value as Content).Value; }
            set { (TolHarmonicRelParameter.Data.Value as Content).Value = value; }
        }


        /// <summary>
        /// HarmChars mirrors the curve child blocks; changing it directly instead of through
        /// AddHarmChar or RemoveHarmChar leaves the two out of step.
        /// </summary>
        public List<HarmonicCharacteristic> HarmChars { get; set; }
        #endregion

        #region LomXml
        /// <summary>
        /// Routes one parameter element by its local name to that parameter's LoadXml; any other
        /// name is recorded as a warning and skipped rather than thrown.
        /// </summary>
        public override void LoadParameters(XElement element)
        {

            switch (element.Name.LocalName)
            {
                case "DEFBIAS":
                    IBiasFormulaParameter.LoadXml(element);
                    break;
                case "BIASDIVISOR":
                    IBiasDividerParameter.LoadXml(element);
                    break;
                case "TOLHARM_ABS":
                    TolHarmonicAbsParameter.LoadXml(element);
                    break;
                case "TOLHARM_REL":
                    TolHarmonicRelParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element",
                                                        TagName,
                                                        element.Name.LocalName,
                                                        Utilities.GetPath(element, "/"),
                                                        ErrorWarningTypes.Warning));
                    break;
            }
        }
        #endregion

        #region ICloneable implementation
        public override Object Clone()
        {
            return new Bias(this);
        }
        #endregion

        #region 	Rio
        /// <summary>
        /// Builds the text with CRLF endings and invariant-culture numbers. The formula is written
        /// one-based: enum value 0 becomes DEFBIAS 1, and LoadRio subtracts 1. With the defaults
        /// the tolerance line is TOLHARM 1, 3, absolute first. Only enabled curves are written, so
        /// a disabled curve does not survive writing and reading back, since LoadRio clears all
        /// curves first.
        /// </summary>
        public string GetRio()
        {
            string data="";
            data += "\t\t\tBEGIN BIAS\r\n";
            data += "\t\t\t\tDEFBIAS" + "  " + ((int)IBiasFormula + 1) + "\r\n";
            data += "\t\t\t\tBIASDIVISOR" + "  " + IBiasDivider.ToString(CultureInfo.InvariantCulture) + "\r\n";
            data += "\t\t\t\tTOLHARM" + " " + TolHarmonicAbs.ToString(CultureInfo.InvariantCulture) + ", " + TolHarmonicRel.ToString(CultureInfo.InvariantCulture) + "\r\n";
            foreach (HarmonicCharacteristic harmBlock in HarmChars)
                if (harmBlock.Enabled)
                    data += harmBlock.GetRio();
            data += "\t\t\tEND BIAS\r\n";
            return data;
        }

        /// <summary>
        /// Reads only an element named exactly BIAS; any other name changes nothing and adds no
        /// warning. The child walk stops at the first child node that is not an element. Any
        /// exception, such as a null element, a non-numeric DEFBIAS or a TOLHARM with one value,
        /// goes to the catch, which adds one warning; values and curves read before it stay and the
        /// rest are skipped.
        /// </summary>
        public void LoadRio(XElement xElement)
        {
            #region LoadXml
            try
            {
                // Clears the curve list before reading, so the file replaces the default curves.
                // ClearHarmChars also removes the old curves from ChildBlocks.
                if (xElement.Name == "BIAS")
                {
                    //clear harmbloocks list
                    ClearHarmChars();

                     for (XElement tempXElement = xElement.FirstNode as XElement;
                                 tempXElement != null;
                                 tempXElement = tempXElement.NextNode as XElement)
                     {
                         // Tags may come in any order, and a repeated setting tag leaves the last
                         // value read.
                         switch (tempXElement.Name.LocalName)
                         {
                             case "DEFBIAS":
                                     // The text "1" becomes enum value 0. int.Parse throws on text
                                     // that is not an integer, which ends the whole read through
                                     // the catch.
                                     IBiasFormula = (IBiasCalculationFormula)(int.Parse(tempXElement.Value) - 1);
                                 break;
                             case "BIASDIVISOR":
                                 IBiasDivider = Utilities.ParseDouble(tempXElement, TagName, ErrorWarnings);
                                 break;

                             case "TOLHARM":
                                 // Splitting "1, 3" on commas gives "1" and " 3"; index 0 is
                                 // absolute and index 1 relative, matching GetRio. With one entry
                                 // the absolute value is set before results[1] throws; with none,
                                 // nothing is set.
                                 string[] results = tempXElement.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                                  TolHarmonicAbs = Utilities.ParseDouble(results[0], "Absolute", TagName +"/TOLHARM", Utilities.GetPath(tempXElement, "/"), ErrorWarnings);
                                  TolHarmonicRel = Utilities.ParseDouble(results[1], "Relative", TagName +"/TOLHARM", Utilities.GetPath(tempXElement, "/"), ErrorWarnings);
                                 break;
                             case "CHARHARM":
                                 // Curves read here are added through AddHarmChar, so they
                                 // are also attached as child blocks.
                                 HarmonicCharacteristic harmBlock = new HarmonicCharacteristic(ForReport);
                                 harmBlock.LoadRio(tempXElement);
                                 AddHarmChar(harmBlock);
                                 break;

                             default:
                                 ErrorWarnings.Add(new ErrorWarning("Unknown element",
                                                                    TagName,
                                                                    tempXElement.Name.LocalName,
                                                                    Utilities.GetPath(tempXElement, "/"),
                                                                    ErrorWarningTypes.Warning));
                                 break;
                         }

                     }
                }
            }
            catch
            {
                // A null xElement reaches here through the Name access above, so name and path
                // fall back to empty strings.
                ErrorWarnings.Add(new ErrorWarning("Invalid element",
                                        TagName,
                                        xElement == null ? "" : xElement.Name.LocalName,
                                        xElement == null ? "" : Utilities.GetPath(xElement, "/"),
                                        ErrorWarningTypes.Warning));

                #endregion
            }
       }

        #endregion

        /// <summary>
        /// Adds the curve to HarmChars and attaches it as a child block in the same call, keeping
        /// both views in step.
        /// </summary>
        public void AddHarmChar(HarmonicCharacteristic harmChar)
        {
            HarmChars.Add(harmChar);
            AddChild(harmChar, true);
        }

        /// <summary>
        /// Detaches the curve from the tree, then drops it from the list. An out-of-range index
        /// throws at HarmChars[index] before either change.
        /// </summary>
        public void RemoveHarmChar(int index)
        {
            HarmChars[index].Remove();
            HarmChars.RemoveAt(index);
        }

        /// <summary>
        /// Removes every curve from the tree as well as from the list.
        /// </summary>
        internal void ClearHarmChars()
        {
            // The list is cleared only after each curve has been detached, so the indexes stay
            // valid while the loop runs.
            for (int i = 0; i < HarmChars.Count; i++)
                HarmChars[i].Remove();
             HarmChars.Clear();
       }
    }
}
