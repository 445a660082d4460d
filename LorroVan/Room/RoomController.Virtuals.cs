using QuareLia;
using QuareLia.DataManager;
using System.Collections.Generic;
using System.Xml.Linq;

namespace LorroVan.Room
{
    /// <summary>
    /// The members every room has and each controller fills in: the device replies the event thread
    /// hands on (SyncAnalyze, StartAnalyze, HardwareAnalyze), save and auto-save, result clearing and
    /// the summary the VCC side reads. A plain room has no test data, so it saves nothing, has no
    /// changes and reports an empty summary.
    /// </summary>
    public partial class RoomController
    {
        #region Files
        /// <summary>
        /// Extension of the room's test file; each test type names its own.
        /// </summary>
        public virtual string FileExtention
        {
            get { return ""; }
        }

        /// <summary>
        /// Folders offered for the test file, the report settings and the report files.
        /// </summary>
        public virtual TargetDirectoryData RoomSaveAndLoadDirectoryData
        {
            get { return null; }
        }
        public virtual TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        {
            get { return null; }
        }
        public virtual TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        {
            get { return null; }
        }

        public virtual void Save(string fullName, bool isAsTemplate = false)
        {

        }

        /// <summary>
        /// Writes a snapshot into the auto-save file; initial asks for every part, not only the room.
        /// </summary>
        public virtual void AutoSave(bool initial, string descriptionOnRoomFile)
        {

        }

        /// <summary>
        /// Whether the room differs from the last saved file (IsChanged) or from the last auto-save
        /// snapshot (IsAutoSaveChanged).
        /// </summary>
        public virtual bool IsChanged(bool writeToFile = false)
        {
            return false;
        }
        public virtual bool IsAutoSaveChanged(bool writeToFile = false)
        {
            return false;
        }
        #endregion

        #region By Device
        /// <summary>
        /// Run on the event thread for the replies queued as f01_Abstract_SyncByDevice,
        /// f01_Abstract_StartByDevice and f01_Abstract_HardwareByDevice.
        /// </summary>
        protected virtual void SyncAnalyze(AMProRecievePacket recievePacket)
        {

        }
        protected virtual void StartAnalyze()
        {

        }
        protected virtual void HardwareAnalyze()
        {

        }
        #endregion

        #region Results
        /// <summary>
        /// Clears the test results; true when the room was cleared.
        /// </summary>
        public virtual bool ClearResult()
        {
            return true;
        }
        #endregion

        #region Summary
        /// <summary>
        /// Progress of the test in percent; description may be set to a text for it.
        /// </summary>
        public virtual int GetPrecentageOfTest(ref string description)
        {
            return 0;
        }
        public virtual TestState Test_State_Summary()
        {
            return TestState.Not_Tested;
        }
        /// <summary>
        /// Table of test counts per kind of test (rows of VccTableRow); a plain room has no rows.
        /// </summary>
        public virtual XElement GetSummeryOfRoom()
        {
            return new XElement(XName.Get("Table"), new XAttribute(XName.Get("row"), 0));
        }
        #endregion

        #region IErrorWarningProvider
        public virtual void ClearErrors()
        {
            ErrorWarnings?.Clear();
        }
        public virtual List<ErrorWarning> GetErrors()
        {
            return ErrorWarnings == null ? new List<ErrorWarning>() : new List<ErrorWarning>(ErrorWarnings);
        }
        #endregion
    }
}
