/*
 * Hands test point line items to CharacteristicViewCurveListAddAndAntiAlias, either all points of
 * a TestFolkElement in list order or one BaseTestPointElement alone.
 */
using QuareLia;
using QuareLia.DataManager;
using System;
using ZedGraph;

namespace LorroVan.AMProDifferential.Normal
{
    public partial class AMProDifferentialNormalController : AMProDifferentialController, IDisposable
    {
        #region Fuctions
        private void AddTestFolkCurves(TestFolkElement tfe)
        {
            // An empty TestPointElements list adds nothing, and every point passes the same -1
            // argument.
            tfe.TestPointElements.ForEach(tpe =>
            {
                CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
            });
        }
        private void AddTestPointCurve(BaseTestPointElement tpe)
        {
            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
        }
        #endregion
    }
}
