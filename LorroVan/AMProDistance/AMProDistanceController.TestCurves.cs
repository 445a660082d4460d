/*
 * Adds the LineItem of test points to the characteristic view's curve list, one point at a time or
 * the points of a whole folk, with anti-aliasing and an argument of -1 for every kind of test. The
 * shot, check and search variants all do the same thing, so each type of test element has its own
 * entry point that leads to that one call. It also declares PointData, which pairs a z value with
 * its time settings and the trip time worked out from the shots.
 */
using System;
using LorroVan.Medium;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Extra;
using QuareLia.Rio;
using ZedGraph;

namespace LorroVan.AMProDistance
{
    public partial class AMProDistanceController : MediumController, IDisposable
    {
        #region Updating
        /// <summary>
        /// The points are added in the folk's list order, and each one goes through the same call
        /// as a single point.
        /// </summary>
        private void AddShotFolkCurves(TestFolkElement tfe)
        {
            tfe.TestPointElements.ForEach(delegate (BaseTestPointElement tpe)
            {
                CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
            });
        }

        private void AddShotPointCurve(BaseTestPointElement tpe)
        {
            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
        }

        private void AddCheckFolkCurves(TestFolkElement tfe)
        {
            tfe.TestPointElements.ForEach(delegate (BaseTestPointElement tpe)
            {
                CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
            });
        }

        private void AddCheckPointCurve(BaseTestPointElement tpe)
        {
            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
        }

        private void AddSearchFolkCurves(TestFolkElement tfe)
        {
            tfe.TestPointElements.ForEach(delegate (BaseTestPointElement tpe)
            {
                CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
            });
        }

        private void AddSearchPointCurve(BaseTestPointElement tpe)
        {
            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
        }

        private void AddStabilityPointCurve(BaseTestPointElement tpe)
        {
            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem, -1);
        }
        #endregion

        #region Controller of binary & analog output
        /// <summary>
        /// Holds one z value with its minimum and maximum setting times and the trip time computed
        /// from the shot point times.
        /// </summary>
        public struct PointData
        {
            public double z;
            public double MinTime;//minimum trip time which is setting
            public double TripTime;//Final trip time which is calculate due to shot points times
            public double MaxTime;//maximum trip time which is setting
        }
        #endregion
    }
}
