/*
 * Routes the VLLPRIM and VLLSEC child elements of the VT settings block to their parameters and
 * records a warning for any other tag.
 */
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using QuareLia.ComponentModel;
namespace QuareLia.Rio
{
    public partial class _PowerVTSettings
    {
        #region Methods

        public override void LoadParameters(XElement element)
        {

            switch (element.Name.LocalName)
            {
                case "VLLPRIM":
                    VLLPrimParameter.LoadXml(element);
                    break;
                case "VLLSEC":
                    VLLSecParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, element.GetPath("/"), ErrorWarningTypes.Warning));
                    break;
            }
        }

        #endregion

    }
}
