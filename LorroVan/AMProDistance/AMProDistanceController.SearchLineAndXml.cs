/*
 * Computes where a search test line between two impedance points first meets the zone that trips
 * sooner, and stores that point and zone on the test element. It also hands search-line and
 * search-table refreshes to the room and table helpers, tears down the controller's owned
 * elements, and writes the controller state to XML. GetXml reads the magnetic lines, test elements
 * and tables that Dispose clears and sets to null, so serialization has to happen before disposal.
 */
#region Using Directives
using System;
using System.Linq;
using System.Xml.Linq;
using QuareLia;
using AMProAppLuncherController;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using LorroVan.Medium;
using ZedGraph;
#endregion


namespace LorroVan.AMProDistance
{
    public partial class AMProDistanceController : MediumController, IDisposable
    {
        /// <summary>
        /// Reads the first two test points of tfe, whose ZoneIndex is -1 when the point lies
        /// outside every zone. The segment from the first to the second point in the R-X plane is
        /// crossed with a zone characteristic. The point in the zone with the shorter trip time
        /// decides which crossing list is used, and only a list holding exactly one point sets
        /// NominalPosition and NominalZone. Otherwise tfe keeps its previous values.
        /// </summary>
        protected override void CalcSearchFolkNominalPosition(TestFolkElement tfe)
        {
            // Only indices 0 and 1 are read; any further test points play no part in the result.
            DistanceTestPointElement firstPoint = tfe.TestPointElements[0] as DistanceTestPointElement;
            DistanceTestPointElement secondPoint = tfe.TestPointElements[1] as DistanceTestPointElement;

            // Trip times start at zero and both crossing lists start empty, so a list that stays
            // empty fails the Count == 1 checks at the end.
            var firstTripTime = 0.0;
            var secondTripTime = 0.0;
            PointPairList crossPointS1 = new PointPairList();
            PointPairList crossPointS2 = new PointPairList();
            // Only the second point is outside a zone: the line is crossed with the first point's
            // zone. If that finds nothing, the starting and non-tripping zones are tried in index order.
            if (secondPoint.ZoneIndex == -1)
            {
                firstTripTime = RioData.Distance.ProtectionDevice.Zones[firstPoint.ZoneIndex, CollectionIndexerOption.AllItems].TripTime;
                // Sentinel trip time, far above any real zone trip time, so firstTripTime < secondTripTime holds
                // whenever the first zone has a trip time.
                secondTripTime = 10000000000000000;
                
                // The line runs from the first point to the second and carries the first point's
                // fault type.
                var ll = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new QuareLia.Arithmetic.Complex(firstPoint.R.Value, firstPoint.X.Value), new QuareLia.Arithmetic.Complex(secondPoint.R.Value, secondPoint.X.Value),
                    firstPoint.FaultType, TestTypes.Distance);

                crossPointS1 = RioData.Distance.ProtectionDevice.Zones[firstPoint.ZoneIndex, CollectionIndexerOption.AllItems].Cross(ll);
                // اگر خارج ناحیه بود
                if (crossPointS1.Count == 0)
                {
                    // تغییر جهت برای بررسی تقاطع با نواحی دیگر
                    for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.AllItems); i++)
                    {
                        // Only starting and non-tripping zones are tried. The first zone whose
                        // characteristic the line crosses ends the search, leaving its points in
                        // crossPointS1.
                        if (RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].ZoneType == DistanceZoneTypes.NONTRIPPING || 
                        RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].ZoneType == DistanceZoneTypes.STARTING)
                        {
                            // A new line element is built for each candidate zone and disposed
                            // when that zone gives no crossing.
                            var llr = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new QuareLia.Arithmetic.Complex(firstPoint.R.Value, firstPoint.X.Value), new QuareLia.Arithmetic.Complex(secondPoint.R.Value, secondPoint.X.Value),
                    firstPoint.FaultType, TestTypes.Distance);
                            crossPointS1 = RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].Cross(llr);
                            if (crossPointS1.Count != 0) break;
                            else llr.Dispose();
                        }
                    }
                }
                // ll is disposed only after the first-zone cross and the fallback loop have both
                // finished.
                ll.Dispose();
            }
            else if (firstPoint.ZoneIndex == -1)
            {
                // This mirrors the branch above with the sentinel on the first point, so only the
                // firstTripTime > secondTripTime check below can pass, and the crossing comes from
                // the second point's zone.
                firstTripTime = 10000000000000000;
                secondTripTime = RioData.Distance.ProtectionDevice.Zones[secondPoint.ZoneIndex, CollectionIndexerOption.AllItems].TripTime;
                var ll = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new QuareLia.Arithmetic.Complex(firstPoint.R.Value, firstPoint.X.Value), new QuareLia.Arithmetic.Complex(secondPoint.R.Value, secondPoint.X.Value),
                    firstPoint.FaultType, TestTypes.Distance);
                crossPointS2 = RioData.Distance.ProtectionDevice.Zones[secondPoint.ZoneIndex, CollectionIndexerOption.AllItems].Cross(ll);

                // اگر خارج ناحیه بود
                if (crossPointS2.Count == 0)
                {
                    // This is the same fallback as above, but it fills crossPointS2 from the first
                    // starting or non-tripping zone the line crosses.
                    for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.AllItems); i++)
                    {
                        if (RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].ZoneType == DistanceZoneTypes.NONTRIPPING ||
                        RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].ZoneType == DistanceZoneTypes.STARTING)
                        {
                            var llr = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new QuareLia.Arithmetic.Complex(firstPoint.R.Value, firstPoint.X.Value), new QuareLia.Arithmetic.Complex(secondPoint.R.Value, secondPoint.X.Value),
                    firstPoint.FaultType, TestTypes.Distance);
                            crossPointS2 = RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].Cross(llr);
                            if (crossPointS2.Count != 0) break;
                        }
                    }
                }
                ll.Dispose();
            }
            else
            {
                // Both points lie in zones, so their real trip times are compared below. With 0.1
                // for the first zone and 0.4 for the second, crossPointS1 is used.
                firstTripTime = RioData.Distance.ProtectionDevice.Zones[firstPoint.ZoneIndex, CollectionIndexerOption.AllItems].TripTime;
                secondTripTime = RioData.Distance.ProtectionDevice.Zones[secondPoint.ZoneIndex, CollectionIndexerOption.AllItems].TripTime;
                var ll = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new QuareLia.Arithmetic.Complex(firstPoint.R.Value, firstPoint.X.Value), new QuareLia.Arithmetic.Complex(secondPoint.R.Value, secondPoint.X.Value),
                    firstPoint.FaultType, TestTypes.Distance);
                // Two line elements with identical endpoints are made, one for each Cross call,
                // and both are disposed once the lists are filled.
                var ll2 = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting, new QuareLia.Arithmetic.Complex(firstPoint.R.Value, firstPoint.X.Value), new QuareLia.Arithmetic.Complex(secondPoint.R.Value, secondPoint.X.Value),
                    firstPoint.FaultType, TestTypes.Distance);
                crossPointS1 = RioData.Distance.ProtectionDevice.Zones[firstPoint.ZoneIndex, CollectionIndexerOption.AllItems].Cross(ll);
                crossPointS2 = RioData.Distance.ProtectionDevice.Zones[secondPoint.ZoneIndex, CollectionIndexerOption.AllItems].Cross(ll2);
                ll.Dispose();
                ll2.Dispose();
            }

            // The two checks are independent rather than else-if. Equal trip times, as when both
            // points share a zone, pass neither, and a list with zero or several points is
            // ignored. Example: trip times 0.1 and 0.4 with one point in crossPointS1 set
            // NominalPosition to that point.
            if (firstTripTime < secondTripTime && crossPointS1.Count == 1)
            {
                tfe.NominalPosition = crossPointS1[0];
                // NominalZone takes the first point's ZoneIndex even when crossPointS1 was filled
                // by the fallback loop over starting and non-tripping zones.
                tfe.NominalZone = firstPoint.ZoneIndex;
            }
            if (firstTripTime > secondTripTime && crossPointS2.Count == 1)
            {
                tfe.NominalPosition = crossPointS2[0];
                tfe.NominalZone = secondPoint.ZoneIndex;
            }

        }

        /// <summary>
        /// Hands the work to the in-room search line calculation and adds no logic of its own.
        /// </summary>
        public override void CalculateMagneticSearchLine()
        {
            CalculateMagneticSearchLineInRoom();
        }

        /// <summary>
        /// Passes onlyNotResult straight through to RefreshDTBLSearch.
        /// </summary>
        public override void RefreshSearchDTBL(bool onlyNotResult)
        {
            RefreshDTBLSearch(onlyNotResult);
        }

        /// <summary>
        /// Disposes each owned element and sets its field to null, calling base.Dispose last so the
        /// base class tears down after the derived members. The null-conditional calls skip fields
        /// that are already cleared. An exception from any step is swallowed, and the steps after
        /// it, including base.Dispose, do not run.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                ITestLE?.Dispose();
                ITestLE = null;
                ITestLL?.Dispose();
                ITestLL = null;
                VTest?.Dispose();
                VTest = null;
                // Rows are released through Utilities.DisposeClear before the model reference is
                // dropped. A null model or null Rows skips this step.
                if (DtblTestModel?.Rows != null) Utilities.DisposeClear(DtblTestModel.Rows);
                DtblTestModel = null;
                MagneticCursor?.Dispose();
                MagneticCursor = null;
                MagneticCheckLine?.Dispose();
                MagneticCheckLine = null;
                MagneticSearchLine?.Dispose();
                MagneticSearchLine = null;
                MagneticTempLine?.Dispose();
                MagneticTempLine = null;
                OfList?.Clear();
                OfList = null;
                OfValue?.Clear();
                OfValue = null;
                ZTForSaveLoadData?.Dispose();
                ZTForSaveLoadData = null;
                base.Dispose();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Builds an AMProDistanceController element holding, in order, the base state, the
        /// extended-zones flag, the magnetic cursor and lines, the LE and LL test elements with
        /// their sharing flag, VTest, ZTForSaveLoadData and the shot, check and search tables. The
        /// child objects are used without null checks, so calling this after Dispose throws.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement xmlNode = new XElement(XName.Get("AMProDistanceController"));

            xmlNode.Add(base.GetXml());
            // nameof ties these two element names to the property names, while the child object
            // elements use fixed strings.
            xmlNode.Add(new XElement(XName.Get(nameof(IsExtendedZonesActive)), IsExtendedZonesActive));
            xmlNode.Add(new XElement(XName.Get("MagneticCursor"), MagneticCursor.GetXml()));
            xmlNode.Add(new XElement(XName.Get("MagneticCheckLine"), MagneticCheckLine.GetXml()));
            xmlNode.Add(new XElement(XName.Get("MagneticSearchLine"), MagneticSearchLine.GetXml()));
            xmlNode.Add(new XElement(XName.Get("ITestLE"), ITestLE.GetXml()));
            xmlNode.Add(new XElement(XName.Get("ITestLL"), ITestLL.GetXml()));
            xmlNode.Add(new XElement(XName.Get(nameof(LL_Same_as_LE)), LL_Same_as_LE));
            xmlNode.Add(new XElement(XName.Get("VTest"), VTest.GetXml()));
            xmlNode.Add(new XElement(XName.Get("ZTForSaveLoadData"), ZTForSaveLoadData.GetXml()));
            // Each table is written under its own element name, with the colObject column name
            // passed to Utilities.GetXml.
            xmlNode.Add(Utilities.GetXml(DtblShot, "DTBLShot", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            xmlNode.Add(Utilities.GetXml(DtblCheck, "DTBLCheck", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            xmlNode.Add(Utilities.GetXml(DtblSearch, "DTBLSearch", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            return xmlNode;
        }
    }
}
