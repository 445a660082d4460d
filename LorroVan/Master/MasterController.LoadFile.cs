/*
 * Loads a room either from a zip package or from a single compressed XML file, and saves
 * table-layout defaults and builds XML for parts of the room. In the zip path, Load picks one
 * entry per part (XRio, hardware configuration, report settings, room, analog actual values, XRio
 * block report items, summary) and loads each into its model. Each loaded part is also recorded in
 * the OldRoomFile snapshot, which is then copied into OldRoomFileAutoSave. AfterLoad runs last on
 * both successful paths to rebuild derived state. The two XML builders supply the analog and
 * block-report slots of that snapshot in the non-zip path.
 */
using AMProAppLuncherController;
using QuareLia;
using QuareLia.DataManager;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace LorroVan.Master
{
    public partial class MasterController : Room.RoomController
    {
        #region Public Properties
        #endregion

        #region Methods

        /// <summary>
        /// Copies five autosaved layout files into the active-layout folder: VectorView and
        /// SignalView with both the table and the in-report extension, and TestObject with the
        /// table extension. Each target name is prefixed with Type, so each room type keeps its own
        /// default; for example, Type Location writes "LocationVectorView" plus the extension.
        /// </summary>
        public virtual void SetAsDefaultOfTableLayout()
        {
            Utilities.CopyFileFromTo(AutoSaveFolder + "VectorView" + Constants.ShowHideTableFileExtention,
                Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "VectorView" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + "VectorView" + Constants.ShowHideTableInReportFileExtention,
                Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "VectorView" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + "SignalView" + Constants.ShowHideTableFileExtention,
            Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "SignalView" + Constants.ShowHideTableFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + "SignalView" + Constants.ShowHideTableInReportFileExtention,
                Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "SignalView" + Constants.ShowHideTableInReportFileExtention);
            Utilities.CopyFileFromTo(AutoSaveFolder + "TestObject" + Constants.ShowHideTableFileExtention,
                 Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + Type.ToString() + "TestObject" + Constants.ShowHideTableFileExtention);


        }


        /// <summary>
        /// Emits one V child per analog index from 0 to AnalogActualCount() - 1, in index order, so
        /// the values can be read back by position. When the count is zero the element has no
        /// children.
        /// </summary>
        public XElement GetXmlAnalogActualValue(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("AnalogActualValue"));
            for (int i = 0; i < TestNear.AnalogActualCount(); i++)
                xElement.Add(new XElement(XName.Get("V"),
                          TestNear.AnalogActualRead(i)));
            return xElement;
        }

        /// <summary>
        /// Each report item is serialized with GetXml(false), in collection order. An empty
        /// collection yields an empty XRioBlockReportItems element.
        /// </summary>
        public XElement GetXmlXRioBlockReportItems()
        {
            return new XElement(XName.Get("XRioBlockReportItems"), XRioBlockReportItems.Select(xrioBlockReportItem =>
                xrioBlockReportItem.GetXml(false)
                ));
        }
        /// <summary>
        /// RequestVccOrders(0) here is paired with RequestVccOrders(1) on both the error return and
        /// the success return, so VCC orders are held for the whole load. Any exception inside the
        /// try, including Last() finding no matching entry, is reported only as "Invalid file".
        /// </summary>
        public override bool Load(string path, bool loadAnalogActualValue, bool loadHistory = false)
        {
            Utilities.Diagnostics_Print( "\n**************\ns. Load ==>>             " + ToString());
            RequestVccOrders(0);
            firstTime = true;
            List<string> err = new List<string>();
            List<KeyValuePair<string, XElement>> nameItems;
            try
            {
                if (ZipFile.IsZipFile(path))
                {
                    // Runs before any entry is parsed, so package files are handled before the
                    // models are filled.
                    Utilities.LoadFilesFromZip(path, AutoSaveFolder);
                    Utilities.Load_Zip(path, out nameItems);

                    // With VCC inheritance and an external path, XRioData is filled from the
                    // external file and the package's own XRio goes to InternalXRioData. Otherwise
                    // the package XRio fills XRioData. Entries are matched by name suffix, sorted
                    // by name, and the last one is taken; for example, with "a/XRio" and "b/XRio"
                    // entries, "b/XRio" wins.
                    if (IsOpenFromVCC && InheritXRio && !string.IsNullOrWhiteSpace(ExternalXRioPath))
                    {
                        Utilities.Load_Zip(XRioData.XRio, ExternalXRioPath);
                        var itemXml = nameItems.FindAll(aa => aa.Key.EndsWith("XRio" + Constants.XRioFileExtention))
                               .OrderBy(aa => aa.Key)
                               .Last();


                        InternalXRioData.XRio.LoadXml(itemXml.Value);
                    }
                    else
                    {
                        var itemXml = nameItems.FindAll(aa => aa.Key.EndsWith("XRio" + Constants.XRioFileExtention))
                               .OrderBy(aa => aa.Key)
                               .Last();


                        XRioData.XRio.LoadXml(itemXml.Value);
                    }
                    // Runs after XRio is loaded and before hardware and room data, so updaters and
                    // values are based on the XRio just loaded. The snapshot then records
                    // XRioData, which is the external copy when inheritance applies.
                    CalcUpdaters();
                    // Each OldRoomFile.Set call in the zip path fills one of six slots in the
                    // order XRio, hardware, report, room, analog, block report, and passes null
                    // for the others.
                    OldRoomFile.Set(XRioData.XRio.GetXml(), null, null, null, null, null);
                    UpdateOfValues();

                    // Same inheritance split as XRio: the external configuration fills
                    // HardwareData and the package's own copy goes to InternalHardwareData.
                    if (IsOpenFromVCC && InheritHardwareConfig && !string.IsNullOrWhiteSpace(ExternalHardwareConfigPath))
                    {
                        Utilities.Load_Zip(HardwareData, ExternalHardwareConfigPath);
                        var itemXml = nameItems.FindAll(aa => aa.Key.EndsWith("HardwareConfiguration" + Constants.HardwareConfigFileExtention))
                               .OrderBy(aa => aa.Key)
                               .Last();

                        InternalHardwareData.LoadXml(itemXml.Value);
                    }
                    else
                    {
                        var itemXml = nameItems.FindAll(aa => aa.Key.EndsWith("HardwareConfiguration" + Constants.HardwareConfigFileExtention))
                               .OrderBy(aa => aa.Key)
                               .Last();

                        HardwareData.LoadXml(itemXml.Value);
                    }
                    HardwareData.GetXml();
                    OldRoomFile.Set(null, HardwareData.GetXml(), null, null, null, null);

                    // The report form is taken from the package entry with the ReportSettings
                    // suffix. With inheritance, the external package fills ReportSettings and the
                    // file's form goes to InternalReportSettings.
                    if (IsOpenFromVCC && InheritReportSettings && !string.IsNullOrWhiteSpace(ExternalReportSettingsPackagePath))
                    {
                        Utilities.LoadFromPackage(ReportSettings, ReportSettings.Type, ExternalReportSettingsPackagePath);
                        var itemXml = nameItems.FindAll(aa => aa.Key.EndsWith("ReportSettings" + ReportSettings.FileExtention))
                               .OrderBy(aa => aa.Key)
                               .Last();

                        InternalReportSettings.ReportForm.LoadXml(itemXml.Value);
                    }
                    else
                    {
                        var itemXml = nameItems.FindAll(aa => aa.Key.EndsWith("ReportSettings" + ReportSettings.FileExtention))
                               .OrderBy(aa => aa.Key)
                               .Last();

                        ReportSettings.ReportForm.LoadXml(itemXml.Value);
                    }
                    OldRoomFile.Set(null, null, ReportSettings.ReportForm.GetXml(), null, null, null);

                    var itemRoomXml = nameItems.FindAll(aa => aa.Key.EndsWith("Room" + Constants.XmlFileExtention))
                               .OrderBy(aa => aa.Key)
                               .Last();

                    // The room XML loads after XRio, hardware and report settings, so it is
                    // applied on top of them.
                    LoadXml(itemRoomXml.Value);

                    OldRoomFile.Set(null, null, null, itemRoomXml.Value, null, null);
                    // Analog values are loaded only when the caller asks for them and the package
                    // has such an entry. Otherwise their snapshot slot is left untouched here.
                    if (nameItems.Any(aa => aa.Key.EndsWith("AnalogActualValue" + Constants.XmlFileExtention)) && loadAnalogActualValue)
                    {
                        var itemAnalogActualValueXml = nameItems.FindAll(aa => aa.Key.EndsWith("AnalogActualValue" + Constants.XmlFileExtention))
                            .OrderBy(aa => aa.Key)
                            .Last();
                        LoadXmlAnalogActualValue(itemAnalogActualValueXml.Value);
                        OldRoomFile.Set(null, null, null, null, itemAnalogActualValueXml.Value, null);
                    }

                    var itemsXRioBlockReportItemsXml = nameItems
                        .FindAll(aa => aa.Key.EndsWith("XRioBlockReportItems" + Constants.XRioBlockReportFileExtention));
                    // The block report is optional. FindAll returns an empty list when nothing
                    // matches, so the Count check alone decides.
                    if (itemsXRioBlockReportItemsXml != null && itemsXRioBlockReportItemsXml.Count > 0)
                    {
                        var itemXRioBlockReportItemsXml = itemsXRioBlockReportItemsXml
                            .OrderBy(aa => aa.Key)
                            .Last();
                        LoadXmlXRioBlockReportItems(itemXRioBlockReportItemsXml.Value);
                        OldRoomFile.Set(null, null, null, null, null, itemXRioBlockReportItemsXml.Value);
                    }

                    // Unlike the other parts, the summary is matched by exact name, not by suffix.
                    var itemSummaryXml = nameItems.Find(aa => aa.Key == "Summary.xml");
                    if (RoomSummary == null)
                        RoomSummary = new RoomSummary();
                    RoomSummary.LoadXml(itemSummaryXml.Value);

                    // A room opened from VCC starts with initialized room and report states,
                    // whatever the file's summary holds.
                    if (IsOpenFromVCC)
                    {
                        RoomSummary.RoomState = RoomStates.Initialized;
                        RoomSummary.ReportState = RoomReportStates.ReportInitialized;
                    }
                    WorkSpace = path;
                    AfterLoad(false);
                }
                else
                {
                    // A non-zip file must decompress into temp.tmpxml in the temp folder; its
                    // first node is read as the room root element.
                    if (CompressDecompress.Decompress(path, Constants.Path_Rooming_Elvotec_TempFolder, "temp.tmpxml"))
                    {
                        XElement root = (XElement)XDocument.Load(Constants.Path_Rooming_Elvotec_TempFolder + "temp.tmpxml").FirstNode;
                        LoadXml(root, true);

                        // When the file has no usable report settings, the user is told and the
                        // report is reset to defaults before the snapshot below reads ReportForm.
                        if (ReportSettings == null || ReportSettings.ReportForm == null)
                        {
                            OnControllerShowMessageBox(new General.OnControllerShowMessageEventArgs() { Message = "Invalid report setting from file, report setting reset to default." });
                            InitReport(false);
                        }
                        // This path fills all six snapshot slots at once from the loaded state,
                        // rebuilding each part with the GetXml methods.
                        OldRoomFile.Set(XRioData.XRio.GetXml(true), HardwareData.GetXml(), ReportSettings.ReportForm.GetXml(), GetXml(), GetXmlAnalogActualValue(), GetXmlXRioBlockReportItems());
                        WorkSpace = path;

                        AfterLoad(false);
                    }
                    else
                    {
                        OnControllerShowMessageBox(new General.OnControllerShowMessageEventArgs() { Message = "File Not Valid" });
                    }
                }

            }
            catch
            {
                err.Add(string.Format("Invalid file", new object[] { }));
            }
            // On error the autosave snapshot, the autosave and base.Load are skipped, and false is
            // returned after VCC orders are released.
            if (err.Count > 0)
            {
                OnControllerShowMessageBox(new General.OnControllerShowMessageEventArgs() { Message = string.Join("\n", err) });
                RequestVccOrders(1);
                return false;
            }
            // The autosave baseline becomes a copy of the just-loaded snapshot, slot by slot.
            OldRoomFileAutoSave.Set(
                OldRoomFile.XRio, 
                OldRoomFile.HardwareConfig, 
                OldRoomFile.ReportSettings,
                OldRoomFile.RoomXml, 
                OldRoomFile.AnalogActualValue,
                OldRoomFile.XRioBlockReport);
            // Only file-operation controllers autosave, and not when a history entry is being
            // loaded.
            if (!loadHistory && InitialControllerType == InitialControllerTypes.FileOperation)
                AutoSave(true);
            Utilities.Diagnostics_Print("e. Load ==>>             " + ToString() + "\n***********************\n\n");
            RequestVccOrders(1);
            // The base Load result is returned once this load has succeeded.
            return base.Load(path, loadAnalogActualValue, loadHistory);
        }

        /// <summary>
        /// The first fragment's VectorViewData is copied into the primary current data, then
        /// disposed and set to null. It is therefore consumed once, and a second AfterLoad will not
        /// copy it again unless it is set anew.
        /// </summary>
        public virtual void AfterLoad(bool forReport)
        {
            TestNear.UpdateFramesRioChange();
            UpdateCalculatedChannelName();
            UpdateVisibilityOfCalculatedSignals();
            UpdateExportComtradeParameters();

            if (TestNear.FrameList != null && TestNear.FrameList.Count > 0 && TestNear.FrameList[0].FragList.Count > 0 &&
                TestNear.FrameList[0].FragList[0].VectorViewData != null)
            {
                VectorViewData.Primary.CurrentData.Copy(TestNear.FrameList[0].FragList[0].VectorViewData);
                TestNear.FrameList[0].FragList[0].VectorViewData.Dispose();
                TestNear.FrameList[0].FragList[0].VectorViewData = null;
            }

            if (!string.IsNullOrEmpty(ReferencedSignalName))
                VectorViewData.Primary.ReferencedSignalName = ReferencedSignalName;

            ValidationSignalViewData();

            // A missing end time is derived as the start time plus the sum of TimeArray in
            // seconds. For example, a start of 10:00:00 with TimeArray [1.5, 2.5] gives 10:00:04.
            if (StartDateTime != default(DateTime) &&
                EndDateTime == default(DateTime))
            {
                EndDateTime = StartDateTime;
                for (int i = 0; i < TestNear.TimeArray.Count; i++)
                {
                    EndDateTime = EndDateTime.AddSeconds(TestNear.TimeArray[i]);
                }
            }

            Utilities.Diagnostics_Print(string.Format("after load ============= {0}   ==>>   {1}", ToString(), forReport));

            // Results are cleared only for VCC-opened or Location rooms whose summary marks the
            // test as clear while results are ready.
            if ((IsOpenFromVCC || Type == ControllerRoomTypes.Location) 
                && RoomSummary != null
                && RoomSummary.IsTestClear 
                && IsResultReady)
            {
                ClearResult();
                Utilities.Diagnostics_Print(string.Format("clearresult after load = {0}   ==>>   {1}", ToString(), forReport));
            }
        }
        #endregion
    }
}
