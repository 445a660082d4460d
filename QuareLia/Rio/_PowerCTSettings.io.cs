/*
 * Routes each child XML element of the CT settings block to the parameter whose tag it matches
 * (IPRIM, ISEC or CTGROUNDING).
 */
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
	public partial class _PowerCTSettings
    {
        #region Methods

        public override void LoadParameters(XElement element)
        {

            switch (element.Name.LocalName)
            {
                case "IPRIM":
                    IPrimParameter.LoadXml(element);
                    break;
                case "ISEC":
                    ISecParameter.LoadXml(element);
                    break;
                case "CTGROUNDING":
                    CTGroundingParameter.LoadXml(element);
                    break;
                // Any other tag is not loaded, and a warning naming the block's tag, the element
                // and its path is added to ErrorWarnings.
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, element.GetPath("/"), ErrorWarningTypes.Warning));
                    break;
            }
        }

        #endregion
    }
}
