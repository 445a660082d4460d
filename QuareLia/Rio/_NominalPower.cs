/*
 * Models the nominal reference power block (tag NOMREFPOWER) as two child parameters: an
 * enumeration that picks the power reference type, and a real nominal reference power in VA. The
 * constructor builds both parameters and fills the enumeration's list from PowerNominalRefTypes.
 * It then gives the power a default value and a formula that refers to the device's nominal
 * voltage and current, and adds both as children in a fixed order. The copy constructor depends on
 * that order to re-bind its properties, and LoadParameters sends each XML child element to the
 * parameter with the matching tag.
 */
using System;
using System.Xml.Linq;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
namespace QuareLia.Rio
{
    public class _NominalPower : RioBlock, ICloneable
    {
        #region Constructors

        public _NominalPower(bool forReport)
            : base(forReport, "NOMREFPOWER", "Nominal power", "Nominal power properties", RIOBlockTypes.POWER_NOMREFPOWER, XRioVersions.Universal)
        {
            NominalRefTypeParameter = new RioParameterBlock(forReport, "POWER_REL_UNITS_REFERENCE", "Reference", "Reference property", QuareLia.Rio.ObjectModel.RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "", 2, 4);
            
            ((_Enumeration)NominalRefTypeParameter.Data).EnumList = typeof(PowerNominalRefTypes).ToStringList();

            VLLSecParameter = new RioParameterBlock(forReport, "NOM_REF_POWER_VALUE", "Nominal reference power", "Nominal reference power value", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "VA", 2, 4);


            // defaults
            VLLSec = 1039.23;
            // Worked example of the formula: with VNOM = 100 and INOM = 1 it gives 100 * 1 * 1.732
            // ≈ 173.2 VA.
            VLLSecParameter.Data.ValueFormula = "VNOM*INOM*sqrt(3)";
            // Each Id must match a name used in ValueFormula, so that VNOM and INOM resolve to the
            // paths listed here.
            VLLSecParameter.Data.ValueRefList.Add(new RefParam() { Id = "VNOM", Path = "RIO.DEVICE.NOMINALVALUES.VNOM" });
            VLLSecParameter.Data.ValueRefList.Add(new RefParam() { Id = "INOM", Path = "RIO.DEVICE.NOMINALVALUES.INOM" });






            // The order of these two calls fixes the child indexes that the copy constructor
            // reads, with the reference type at 0 and the power at 1.
            AddChild(NominalRefTypeParameter, false);
            AddChild(VLLSecParameter, false);
        }
        public _NominalPower(_NominalPower other)
            : base(other)
        {
            // This relies on base(other) having copied the children in the same order as the first
            // constructor added them.
            NominalRefTypeParameter = (RioParameterBlock)ChildParameters[0];
            VLLSecParameter = (RioParameterBlock)ChildParameters[1];
        }
        ~_NominalPower() { }
        #endregion
        #region Properties

        public RioParameterBlock VLLSecParameter { get; set; }
        public RioParameterBlock NominalRefTypeParameter { get; set; }

        public PowerNominalRefTypes NominalRefType
        {
            // The enumeration stores an integer index, and here it is cast back to the enum type.
            get { return (PowerNominalRefTypes) ((_Enumeration)NominalRefTypeParameter.Data).Value; }
            set { ((_Enumeration)NominalRefTypeParameter.Data).Value = (int)value; }
        }
        
        public double VLLSec
        {
            get { return (VLLSecParameter.Data.Value as Arithmetic.Content).Value; }
            set { (VLLSecParameter.Data.Value as Arithmetic.Content).Value = value; }
        }
        #endregion
        #region Methods------------------------------------------------------------------------------------
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "POWER_REL_UNITS_REFERENCE":
                    NominalRefTypeParameter.LoadXml(element);
                    break;
                case "NOM_REF_POWER_VALUE":
                    VLLSecParameter.LoadXml(element);
                    break;
                default:
                    // An unknown tag does not stop loading; a warning with the element's path is
                    // recorded instead.
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, element.GetPath("/"), ErrorWarningTypes.Warning));
                    break;
            }
        }

        public override object Clone()
        {
            return new _NominalPower(this);
        }

        #endregion
    }
}
