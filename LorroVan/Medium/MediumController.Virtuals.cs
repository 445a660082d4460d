using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System;

namespace LorroVan.Medium
{
    /// <summary>
    /// Test settings shared by the characteristic test types (made in InitDataSourcesAndVariables,
    /// saved in GetXml) and the steps each test type fills in for its own characteristic: building
    /// check/search/pickup-dropoff/stability/function tests, their point values and the zones.
    /// Like AddShotTest, a kind of test a room does not offer throws when it is asked for.
    /// </summary>
    public partial class MediumController : MasterController
    {
        #region Settings
        public Content AbsoluteSearchResolution { get; set; }
        public Content RelativeSearchResolution { get; set; }
        public Content SearchInterval { get; set; }
        public Content FaultInceptionAngle { get; set; }
        public Content ILoadAmplitude { get; set; }
        public Content ILoadAngle { get; set; }
        public Content DCDelay { get; set; }
        public Content VoltageLN { get; set; }
        public Content VoltageLL { get; set; }
        public Content VoltageVB_Amp { get; set; }
        public Content VoltageVB_Phase { get; set; }
        public Content MaxFaultTimeAbs { get; set; }
        public Content MaxFaultTimeRel_AddPercentOfTNom { get; set; }
        public Content MaxFaultTimeRel_AddAbsolute { get; set; }
        public Content MaxFaultTimeRel_NoTripTime { get; set; }
        public Content DCDecayPhase_AddSignal { get; set; }
        public Content DCDecayAmplitiude_AddSignal { get; set; }
        public Content Amplitude_AddSignal { get; set; }
        public Content Phase_AddSignal { get; set; }
        /// <summary>
        /// The test current of the test types that drive one (transducer, differential, VI starting);
        /// each makes it in InitDataSourcesAndVariables.
        /// </summary>
        public Content ITest { get; set; }
        #endregion

        #region Init
        /// <summary>
        /// Builds TestNear, the test the room runs, for the test type.
        /// </summary>
        protected virtual void InitTestNear()
        {

        }
        #endregion

        #region Test
        /// <summary>
        /// Fills test with the frames of one test of the kind for the given element and fault type.
        /// </summary>
        protected virtual void AddCheckTest(_Test test, BaseTestLineElement tle, int faultType)
        {
            throw new NotImplementedException();
        }
        public virtual void AddSearchTest(_Test test, BaseTestLineElement tle, int faultType)
        {
            throw new NotImplementedException();
        }
        public virtual void AddPDTest(_Test test, BasePickUpDropOff bpd, int faultType)
        {
            throw new NotImplementedException();
        }
        public virtual void InsertPDTest(_Test test, BasePickUpDropOff bpd, int faultType, int index)
        {
            throw new NotImplementedException();
        }
        public virtual void AddStabilityTest(_Test test, BaseTestPointElement tpe, int faultType)
        {
            throw new NotImplementedException();
        }
        public virtual void InsertStabilityTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            throw new NotImplementedException();
        }
        public virtual void AddFunctionTest(_Test test, BaseTestPointElement btpe, int faultType)
        {
            throw new NotImplementedException();
        }
        public virtual void InsertFunctionTest(_Test test, BaseTestPointElement btpe, int faultType, int index)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the frames of test from the values of the point (source: the value that changed).
        /// </summary>
        protected virtual void UpdateTest(_Test test, BaseTestPointElement bPoint, Content source = null)
        {

        }
        public virtual void UpdateTestByParameter(TransducerMeterChangedRefrences changedRefrences)
        {

        }

        /// <summary>
        /// Computes the expected (nominal, min, max) values of a point.
        /// </summary>
        protected virtual void CalcPDPointValues(_Test test, BasePickUpDropOff tpe)
        {
            throw new NotImplementedException();
        }
        protected virtual void CalcStabilityPointValues(_Test test, BaseTestPointElement tpe)
        {
            throw new NotImplementedException();
        }
        protected virtual void CalcFunctionPointValues(_Test test, BaseTestPointElement btpe)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes the edited cell of the table back to the element of the row.
        /// </summary>
        protected virtual void SavePDPrimitives(int colIndex)
        {
        }
        protected virtual void SaveStabilityPrimitives(int colIndex)
        {
        }
        protected virtual void SaveFunctionPrimitives(int colIndex)
        {
        }
        #endregion

        #region Check and Search
        /// <summary>
        /// The point of the room's own element type at the position of tpe, for the line tle.
        /// </summary>
        protected virtual BaseTestPointElement CreatePointToCalcCheckSearchLineValues(BaseTestPointElement tpe, BaseTestLineElement tle)
        {
            return new BaseTestPointElement(XRioData, HardwareData, GlobalSetting)
            {
                Position = tpe.Position,
                FaultType = tpe.FaultType,
                TestType = tpe.TestType,
            };
        }

        /// <summary>
        /// Deviation of a finished search set from its nominal position, and that position.
        /// </summary>
        protected virtual void CalcSearchFolkDev(TestFolkElement tfe)
        {

        }
        protected virtual void CalcSearchFolkNominalPosition(TestFolkElement tfe)
        {

        }

        /// <summary>
        /// Whether the characteristic has zones for the fault type, and whether they have shapes
        /// (a search line without them is searched point by point).
        /// </summary>
        protected virtual bool HaveZone(int faultType)
        {
            return false;
        }
        protected virtual bool HaveZoneWithShape(int faultType)
        {
            return false;
        }

        /// <summary>
        /// Assesses a pre-search point against the zones; true when the point settled the search.
        /// </summary>
        protected virtual bool ProcessPreSearchForPoint(TestInfo Test, BaseTestPointElement tpe, bool isOnlineTestResult)
        {
            return false;
        }

        /// <summary>
        /// State of a point that lies within its time tolerance when it must act in a zone of the
        /// characteristic; without zones the tolerance decides alone.
        /// </summary>
        protected virtual void CalculateStateBasedTestPassOnlyActInZones(BaseTestPointElement btpe, bool isTestShotAndPassOnlyActInMainZone)
        {
            btpe.State = TestState.Passed;
        }
        #endregion
    }
}
