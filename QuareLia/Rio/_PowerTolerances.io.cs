/*
 * Routes each child XML element of the power tolerances block to one of six tolerance parameters
 * by its tag. These cover the absolute plus and minus time tolerances, the relative time
 * tolerance, the relative and absolute S tolerances and the angle tolerance.
 */
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
	public partial class _PowerTolerances
    {
        #region Methods

        public override void LoadParameters(XElement element)
        {

            switch (element.Name.LocalName)
            {
                case "TTOLPLUS":
                    TolTAbsolutePlusParameter.LoadXml(element);
                    break;
                case "TTOLMINUS":
                    TolTAbsoluteMinusParameter.LoadXml(element);
                    break;
                case "TTOLREL":
                    TolTRelativeParameter.LoadXml(element);
                    break;
                case "STOLREL":
                    TolSRelativeParameter.LoadXml(element);
                    break;
                case "STOLABS":
                    TolSAbsoluteParameter.LoadXml(element);
                    break;
                case "ANGLETOL":
                    TolAngleParameter.LoadXml(element);
                    break;
                // Unrecognised tags are reported as warnings rather than errors, so the remaining
                // elements still load.
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, element.GetPath("/"), ErrorWarningTypes.Warning));
                    break;
            }
        }

        #endregion
    }
}
