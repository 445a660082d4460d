/*
 * Keeps a room controller's working copy on disk and records snapshots of it. The path properties
 * join a base folder with RandomName, which ends in a slash, so each derived path is built by
 * plain concatenation; the attachment and image getters also create their folders whenever they
 * are read. CreateAutoSave picks or keeps the folder and writes the first save. RunAutoSave
 * repeats the save on a new thread, and the BlockAutoSave flag makes a save that begins while
 * another runs return at once. UpdateMetaDataAndHistory writes the metadata archive, rebuilds
 * HistoryList from the auto-save archive and, when enabled, writes a dated history copy, while
 * GetXml and LoadXml round-trip only the three password hashes.
 */
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using QuareLia;
using LorroVan.AMProSequencer;
using LorroVan.General;
using QuareLia.Extra;

namespace LorroVan.Room
{
    public partial class RoomController
    {
        #region General

        #region Room
        #region Data
        #region Global
        public StartStopClearStates RoomState { get; set; }
        public bool DisposeThreads { get; set; }
        public string WorkSpace { get; set; }
        public virtual string RoomName { get { return Type.GetDescription(); } }

        public string DefaultFileName
        {
            get { return "AMPro" + RoomName + FileExtention; }
        }
        /// <summary>
        /// Uses the VCC folder only when the room was opened from VCC and that folder is not blank,
        /// otherwise the constant base path, then appends randomName. Because randomName ends in a
        /// slash, the result ends in one too, so the file paths below append names directly; a null
        /// randomName leaves just the base path.
        /// </summary>
        public string AutoSaveFolder
        {
            get { return (IsOpenFromVCC && !string.IsNullOrWhiteSpace(FromVccAutoSaveFolder) ? FromVccAutoSaveFolder : Constants.Path_Rooming_Elvotec_RoomAutoSave) + randomName; }
        }
        public string AutoSaveFile
        {
            get { return AutoSaveFolder + "AutoSave" + FileExtention; }
        }
        public string AutoSaveMetaDataFile
        {
            get { return AutoSaveFolder + "Meta.data"; }
        }
        /// <summary>
        /// Each read checks for the AtachedFiles subfolder and creates it if missing before
        /// returning its path, so merely reading this property touches the disk.
        /// </summary>
        public string AtachFileDirectory
        {
            get
            {
                if (!Directory.Exists(AutoSaveFolder + "AtachedFiles/"))
                    Directory.CreateDirectory(AutoSaveFolder + "AtachedFiles/");
                return AutoSaveFolder + "AtachedFiles/";
            }
        }
        /// <summary>
        /// Returns the full paths of files directly inside the attachment folder, not of
        /// subfolders; because the getter above creates that folder on demand, a fresh room yields
        /// an empty list rather than an error.
        /// </summary>
        public List<string> AttachedFiles
        {
            get
            {
                List<string> result = new List<string>();
                DirectoryInfo d = new DirectoryInfo(AtachFileDirectory);
                foreach (FileInfo s in d.GetFiles())
                    result.Add(s.FullName);
                return result;
            }
        }
        public RoomAutoSaveMetaData AutoSaveMetaData { get; set; }
        public string RandomName { get { return randomName; } set { randomName = value; } }
        public string ImagePath
        {
            get
            {
                if (!Directory.Exists(AutoSaveFolder + "Images/"))
                    Directory.CreateDirectory(AutoSaveFolder + "Images/");
                return AutoSaveFolder + "Images/";
            }
        }
        /// <summary>
        /// Precedence is the VCC display name, then the workspace file name without its extension,
        /// then an empty string; with no display name, a WorkSpace of C:/w/Relay1.x gives Relay1.
        /// </summary>
        public string FileName
        {
            get
            {
                string FileName = "";
                if (!string.IsNullOrWhiteSpace(DisplayName))
                {
                    FileName = DisplayName;
                }
                else if (!string.IsNullOrWhiteSpace(WorkSpace))
                {
                    FileName = Path.GetFileNameWithoutExtension(WorkSpace);
                }
                return FileName;
            }
        }
        public List<string> HistoryList { get; set; }
        /// <summary>
        /// UpdateMetaDataAndHistory sets this to the last index of HistoryList, so it is -1 when
        /// the archive holds no room entries.
        /// </summary>
        public int HistoryIndex { get; set; }
        #endregion
        #endregion
        #region Controlling
        public virtual string ControllerType
        {
            get { return Type.ToString(); }
        }
        public virtual string ControllerName
        {
            get { return "AMPro " + Type.GetDescription(); }
        }
        public string DefaultLayoutPath
        { get { return Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout + ControllerType + Constants.LayoutFileExtention; } }
        public bool ControllerIsLoaded { get; private set; }
        #region Method
        #region New Save Load
        private Thread AutoSaveThread;
        public bool BlockAutoSave;
        /// <summary>
        /// With the default argument a new random folder name is drawn, so the save goes to a fresh
        /// folder; New passes false to reuse the name InitialData already chose. The folder must
        /// exist before the two-argument AutoSave writes into it.
        /// </summary>
        public void CreateAutoSave(bool createNewRandomName = true)
        {
            #region New Random Name
            if (createNewRandomName == true)
            {
                RandomName = Path.GetRandomFileName() + "/";
            }
            #endregion

            if (!Directory.Exists(AutoSaveFolder))
                Directory.CreateDirectory(AutoSaveFolder);

            AutoSave(true, "");
        }
        /// <summary>
        /// The thread is started without an argument, so AutoSave receives null and uses the "Auto
        /// Save" description; while a save is running no thread is created at all.
        /// </summary>
        protected void RunAutoSave()
        {
            if (!BlockAutoSave)
            {
                AutoSaveThread = new Thread(AutoSave);
                AutoSaveThread.Start();
            }
        }
        /// <summary>
        /// Does nothing while blocked or when auto-save is disabled in the global settings. It
        /// writes only when IsAutoSaveChanged reports a change, and then queues an auto-save
        /// notification for the Komak loop.
        /// </summary>
        public void AutoSave(object descriptionOnRoomFile)
        {
            if (BlockAutoSave || !Global.SWS.Settings.GeneralSettings.EnableAutoSave) return;
            if (descriptionOnRoomFile == null) descriptionOnRoomFile = "Auto Save";
            try
            {
                // Raised before the work so that a RunAutoSave call arriving meanwhile skips; the
                // finally block lowers it again even when the save throws, and the exception
                // itself is swallowed.
                BlockAutoSave = true;
                if (IsAutoSaveChanged() == true)
                {
                    AutoSave(false, descriptionOnRoomFile.ToString());
                    FillExternalEventList(new OnControllerChangeEventArgs() { Type = ControllerChangeTypes.f01_Abstract_AutoSAve });
                }

                BlockAutoSave = false;
            }
            catch
            { }
            finally
            {
                BlockAutoSave = false;
            }
        }
        #endregion

        #endregion
        #endregion

        #region Load
        /// <summary>
        /// Here the load only records the file name and absolute path in the auto-save metadata and
        /// marks the controller loaded. Report controllers skip the metadata because InitialData
        /// creates no metadata object for them, and a relative path is resolved against the
        /// process's current directory.
        /// </summary>
        public virtual bool Load(string fullPath, bool loadAnalogActualValue, bool loadHistory = false)
        {
            #region Save Name In AutoSaveMataData
            if (!ForReport)
            {
                AutoSaveMetaData.LastSaveName = Path.GetFileName(fullPath);
                AutoSaveMetaData.LastSavePath = Path.GetFullPath(fullPath);
            }
            #endregion

            #region ControllerIsLoaded
            ControllerIsLoaded = true;
            #endregion

            return true;
        }
        public virtual XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get("RoomController"));

            xe.Add(new XElement(XName.Get("PasswordFileFullPermision"), PasswordFileFullPermisionMD5));
            xe.Add(new XElement(XName.Get("PasswordFileReadOnlyWithTest"), PasswordFileReadOnlyWithTestMD5));
            xe.Add(new XElement(XName.Get("PasswordFileReadOnlyWithoutTest"), PasswordFileReadOnlyWithoutTestMD5));

            return xe;
        }
        /// <summary>
        /// Reads the children of a RoomController element into the three hash fields and leaves the
        /// plain password fields untouched. An unknown child adds a warning and reading continues,
        /// a wrong root adds one warning, and any exception adds a warning for the root and ends
        /// the loop. ErrorWarnings must already exist.
        /// </summary>
        public virtual void LoadXml(XElement xElement)
        {
            string parentNodeName = "RoomController";
            try
            {
                if (xElement.Name.LocalName == parentNodeName)
                {
                    // Each child node is cast to XElement, so a text or comment child throws and
                    // ends the loop through the catch below; an element with no children skips the
                    // loop.
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "PasswordFileFullPermision":
                                PasswordFileFullPermisionMD5 = node.Value;
                                break;
                            case "PasswordFileReadOnlyWithTest":
                                PasswordFileReadOnlyWithTestMD5 = node.Value;
                                break;
                            case "PasswordFileReadOnlyWithoutTest":
                                PasswordFileReadOnlyWithoutTestMD5 = node.Value;
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", parentNodeName, node.Name.LocalName, Utilities.GetPath(node), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", parentNodeName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", parentNodeName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// The steps run in order: the metadata is written first, then HistoryList is rebuilt and
        /// HistoryIndex points at its last entry, and only then is the optional history copy
        /// written.
        /// </summary>
        public void UpdateMetaDataAndHistory(bool isSaved, string historyNamePrefix)
        {
            #region Save AutoSaveMetaData
            AutoSaveMetaData.RoomType = Type;
            AutoSaveMetaData.IsSaved = isSaved;
            // The Sequencer type needs a sequencer controller here; other types store the name of
            // the default sequencer test type.
            AutoSaveMetaData.TestType = Type == ControllerRoomTypes.Sequencer ? (this as AMProSequencerController).TestType.ToString() : default(SequencerTestTypes).ToString();
            Utilities.Save_Zip(AutoSaveMetaData, AutoSaveMetaDataFile);
            #endregion
            #region History
            #region LoadToHistory
            UpdateHistoryList();
            #endregion
            #region SetHistoryindex
            HistoryIndex = HistoryList.Count - 1;
            #endregion
            if (Global.SWS.Settings.GeneralSettings.EnableHistory == true && !string.IsNullOrWhiteSpace(Global.SWS.Settings.GeneralSettings.HistoryDirectory))
            {
                #region Save IN history
                string HisDirectory = Global.SWS.Settings.GeneralSettings.HistoryDirectory + "/";
                // History goes into one subfolder per day and controller, named with the local
                // date in yyyy-MM-dd_ form followed by ControllerName.
                HisDirectory += DateTime.Now.ToString("yyyy-MM-dd_") + ControllerName;
                if (!Directory.Exists(HisDirectory))
                    Directory.CreateDirectory(HisDirectory);
                // The name is the prefix, then FileName (or ControllerName when FileName is
                // empty), then the extension, all joined without gaps; prefix P and FileName
                // Relay1 give PRelay1 plus FileExtention.
                string HistoryName = HisDirectory + "/" + historyNamePrefix + (string.IsNullOrEmpty(FileName) ? ControllerName : FileName) + FileExtention;
                SaveHistory(HistoryName);
                #endregion
            }
            #endregion
        }
        /// <summary>
        /// At this level only the history size limits are checked; fileName is not written here.
        /// </summary>
        public virtual void SaveHistory(string fileName)
        {
            Utilities.CheckHistorySizeLimits();
        }
        /// <summary>
        /// Rebuilds the list from scratch, reusing the list object when one exists, and keeps only
        /// archive entry names ending in Room plus the XML extension, in the archive's order.
        /// </summary>
        public virtual void UpdateHistoryList()
        {
            if (HistoryList == null) HistoryList = new List<string>(); else HistoryList.Clear();
            var entries = QuareLia.Utilities.ZipFileEntries(AutoSaveFile);
            for (int i = 0; i < entries.Count; i++)
            {
                if (entries[i].EndsWith("Room" + Constants.XmlFileExtention))
                {
                    HistoryList.Add(entries[i]);
                }
            }
        }
        public void RemoveFutureHistory()
        {

        }
        #endregion

        #region VCC
        /// <summary>
        /// Does nothing at this level; New calls it right after InitialData, and because it is
        /// virtual a subclass can act at that point.
        /// </summary>
        public virtual void SetOldRoomFile()
        {

        }
        #endregion

        #endregion
        #endregion
    }
}
