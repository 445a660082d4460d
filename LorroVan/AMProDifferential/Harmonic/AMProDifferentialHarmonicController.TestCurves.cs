/*
 * Passes test point curves to CharacteristicViewCurveListAddAndAntiAlias, always with -1 as the
 * second argument. The Folk methods do this for each entry of TestPointElements in list order, so
 * an empty list adds nothing, and the Point methods handle a single element.
 */
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System;
using System.Windows.Forms;

namespace LorroVan.AMProDifferential.Harmonic
{
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController, IDisposable
    {
        private void AddFolkCurvesToView(TestFolkElement tfe)
        {
            tfe.TestPointElements.ForEach(
                    tpe => { CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1); });
        }
        private void AddPointCurveToView(BaseTestPointElement tpe)
        {
            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
        }
        /// <summary>
        /// This has the same body as AddFolkCurvesToView, so both routes end in the same call.
        /// </summary>
        private void AddFolkCurvesToCharacteristic(TestFolkElement tfe)
        {
            tfe.TestPointElements.ForEach(
                    tpe => { CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1); });
        }
        private void AddPointCurveToCharacteristic(BaseTestPointElement tpe)
        {
            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
        }
    }
}
