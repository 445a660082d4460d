/*
 * Grades distance test points against the protection device's zones and prepares distance report
 * settings. A pre-search pass picks one passing zone per point using trip times and time limits,
 * then re-grades the point against that zone. A second check passes a point whose measured time
 * falls within a zone's time limits, or whose outputs equal 1E+16. It also computes a fold's
 * deviation from its last point's impedance and sets up two report settings objects.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.DataManager.DistanceReport;
using QuareLia.Global;
using System;
using System.Linq;

namespace LorroVan.AMProDistance
{
    public partial class AMProDistanceController : Medium.MediumController, IDisposable
    {
        protected override bool ProcessPreSearchForPoint(TestInfo Test, BaseTestPointElement tpe, bool isOnlineTestResult)
        {
            // Stays -1 when no candidate zone passes; that value is written back to the point
            // below.
            int MaxTripdeZone = -1;
            for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.AllItems); i++)
            {
                if (RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].ZoneActive && RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].BelongsToFaultType(tpe.FaultType))
                {
                    // The point is graded against each candidate zone in turn, so ZoneIndex and
                    // the point times change during the loop.
                    tpe.ZoneIndex = i;
                    SetPointTimesByZoneIndex(tpe);
                    CalculateShotCheckSearchStabilityState(tpe, isOnlineTestResult);
                    if (tpe.State == TestState.Passed)
                    {
                        if (MaxTripdeZone == -1)
                        {
                            MaxTripdeZone = i;
                            // The first passing zone becomes the baseline; later passing zones
                            // only replace it through the tie-break below.
                            continue;
                        }
                        // A passing zone replaces the current pick if it trips sooner, or if trip
                        // times are equal, the measured time is not below them and its TMax is
                        // smaller, or if the pick's trip time exceeds the measured time and this
                        // zone's TMin is larger. For example, zones with TripTime 0.3 and 0.0 that
                        // both pass end with the 0.0 zone chosen.
                        if (RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].TripTime < RioData.Distance.ProtectionDevice.Zones[MaxTripdeZone, CollectionIndexerOption.AllItems].TripTime || (RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].TripTime == RioData.Distance.ProtectionDevice.Zones[MaxTripdeZone, CollectionIndexerOption.AllItems].TripTime && RioData.Distance.ProtectionDevice.Zones[MaxTripdeZone, CollectionIndexerOption.AllItems].TripTime <= tpe.OutputActDouble && RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].TMax < RioData.Distance.ProtectionDevice.Zones[MaxTripdeZone, CollectionIndexerOption.AllItems].TMax) || (RioData.Distance.ProtectionDevice.Zones[MaxTripdeZone, CollectionIndexerOption.AllItems].TripTime > tpe.OutputActDouble && RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].TMin > RioData.Distance.ProtectionDevice.Zones[MaxTripdeZone, CollectionIndexerOption.AllItems].TMin))
                        {
                            MaxTripdeZone = i;
                        }
                    }
                }
            }
            // Regrades against the chosen zone, since the loop left the point set to the last zone
            // it tried.
            tpe.ZoneIndex = MaxTripdeZone;
            SetPointTimesByZoneIndex(tpe);
            CalculateShotCheckSearchStabilityState(tpe, isOnlineTestResult);
            return tpe.State == TestState.Passed;
        }

        protected override void CalculateStateBasedTestPassOnlyActInZones(BaseTestPointElement btpe, bool isTestShotAndPassOnlyActInMainZone)
        {
            // The as-cast yields null for other element types, which then throws on the next line.
            DistanceTestPointElement dtpe = btpe as DistanceTestPointElement;

            // Starts as failed when only the main zone may act, otherwise not tested; the checks
            // below can raise it to PASS.
            dtpe.State = isTestShotAndPassOnlyActInMainZone ? TestState.Failed : TestState.Not_Tested;
            if (dtpe.ZoneIndex == -1 & isTestShotAndPassOnlyActInMainZone && dtpe.OutputActDouble == 1E+16)
            {
                dtpe.State = TestState.Passed;
            }
            if (!isTestShotAndPassOnlyActInMainZone && dtpe.OutputActDouble == 1E+16 && dtpe.OutputMaxDouble == 1E+16)
            {
                dtpe.State = TestState.Passed;

            }
            // Returns on the first matching zone, so a PASS set above is never lowered here.
            for (int i = 0; i < RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.AllItems); i++)
            {
                if (!isTestShotAndPassOnlyActInMainZone || i == dtpe.ZoneIndex)
                {
                    // In main-zone-only mode just the point's own zone counts and only if InZone;
                    // otherwise any zone counts where the point is in tolerance or in zone.
                    if ((!isTestShotAndPassOnlyActInMainZone && dtpe.ZoneInfo_InTol[i]) || dtpe.ZoneInfo_InZone[i])
                    {
                        // Both time limits are inclusive.
                        if (dtpe.OutputActDouble <= RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].TMax && dtpe.OutputActDouble >= RioData.Distance.ProtectionDevice.Zones[i, CollectionIndexerOption.AllItems].TMin)
                        {
                            dtpe.State = TestState.Passed;
                            return;
                        }
                    }
                }
            }
        }

        protected override void CalcSearchFolkDev(TestFolkElement tfe)
        {
            try
            {
                // Uses only the last point of the fold; an empty list makes Last() throw, and the
                // empty catch discards that and any other exception.
                DistanceTestPointElement c = tfe.TestPointElements.Last() as DistanceTestPointElement;
                CalculateDev(((Complex)tfe.NominalPosition).Magnitude, c.Z.Value, tfe.DevMagnitude);
            }
            catch
            {
            }
        }
        public override void InitReport(bool byTemplate)
        {
            base.InitReport(byTemplate);
            // Each settings object gets its own Clone call or new instance, so the two are
            // separate objects.
            this.ReportSettings = (byTemplate ? (Global.SWS.Settings.ReportSettingsPackage.DistanceReportSettings.Clone() as ReportSettings) : new DistanceReportSettings(ReportAndSettingTypes.Distance));
            this.InternalReportSettings = (byTemplate ? (Global.SWS.Settings.ReportSettingsPackage.DistanceReportSettings.Clone() as ReportSettings) : new DistanceReportSettings(ReportAndSettingTypes.Distance));
        }
        public AMProDistanceReportDefenitionData ReportForm
        {
            get
            {
                // Returns null when the stored form is not an AMProDistanceReportDefenitionData.
                return this.ReportSettings.ReportForm as AMProDistanceReportDefenitionData;
            }
            set
            {
                this.ReportSettings.ReportForm = value;
            }
        }
    }
}
