/*
 * Keeps a list of device controllers aligned index by index with SWS.Settings.AMTDataList, so
 * index i in AMTDevices, in the settings list and in SynchronizedCollectionOfAMTDevicInfo all
 * refer to the same device. UpdateAMTDevices builds or realigns the controller list, and
 * UpdateLiveDeviceInfos then copies each controller's connection and rent state into the info
 * list. Device events from each controller are re-raised as this class's Change events, alongside
 * events for log, preferences and settings requests. String requests name a command and a device
 * index, and a LiveData request serializes one device's data, its received state and a copy of the
 * info list. Byte requests pass raw packets straight through to a device's SendAndRecieve.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Timers;

using QuareLia.DataManager;
using QuareLia.ConnectionManager;
using QuareLia.Global;
using QuareLia;
using System.Linq;

namespace AMProAppLuncherController
{
    /// <summary>
    /// Holds the device controllers, mirrored by index against SWS.Settings.AMTDataList, and
    /// answers requests from client applications.
    /// </summary>
    public class DeviceCommunicationController : IDisposable
    {

        /// <summary>
        /// Raised synchronously on the thread that produced the event, which may be a device's sync
        /// thread or the thread of a request caller.
        /// </summary>
        internal event EventHandler<DeviceCommunicationControllerChangeEventArgs> Change;
        private void OnChange(DeviceCommunicationControllerChangeEventArgs e)
        {
            Change?.Invoke(this, e);
        }

        string MyID = KnownAppIDs.CommunicationController.ToString();

        #region Constructors

        public DeviceCommunicationController()
        {
            // The lists must exist before UpdateAMTDevices runs, because it adds controllers to
            // AMTDevices; the info list starts empty and is sized on the first LiveData request.
            AMTDevices = new List<AMTDeviceController>();
            GARMETRADevices = new List<GARMETRADeviceController>();
            LiveData = new CommunicationLiveData();
            SynchronizedCollectionOfAMTDevicInfo = new List<AMTDeviceInfo>();
            UpdateAMTDevices();
            // This is System.Timers.Timer, so Elapsed runs on a thread-pool thread every 1000 ms
            // until Dispose stops it.
            Timer = new Timer(1000);
            Timer.Elapsed += Timer_Elapsed;
            Timer.Start();
        }

        public List<AMTDeviceInfo> SynchronizedCollectionOfAMTDevicInfo { get; set; }
        #endregion


        #region Properties
        public List<AMTDeviceController> AMTDevices { get; set; }
        public List<GARMETRADeviceController> GARMETRADevices { get; set; }
        public CommunicationLiveData LiveData { get; set; }

        public Timer Timer { get; set; }

        public bool IsJoindToService { get; set; }
        public DateTime DateTimeOfChangeSWS { get; set; }
        #endregion

        /// <summary>
        /// The new controller is not connected; its sync thread starts only when Connect is called,
        /// for example by a Connect request.
        /// </summary>
        public void AddAMTDevice(AMTData amtData)
        {
            AMTDeviceController amtDevice = new AMTDeviceController(amtData);
            // The handler is attached before the controller joins the list, so none of its events
            // are missed once it is reachable by index.
            AttachEventHandler(amtDevice);
            AMTDevices.Add(amtDevice);
        }

        private void AttachEventHandler(AMTDeviceController device)
        {
            device.Changed += Device_Changed;
        }
        private void DetachEventHandler(AMTDeviceController device)
        {
            device.Changed -= Device_Changed;
        }

        /// <summary>
        /// The sender is null from the device, so Option is the only device identifier that gets
        /// passed on; of the device events shown, only NeedVersionUpdate sets it.
        /// </summary>
        private void Device_Changed(object sender, AMTDeviceControllerChangeEventArgs e)
        {
            switch (e.Type)
            {
                case AMTDeviceControllerChangeEventArgs.Types.SyncRecieved:
                    {
                        this.OnChange(new DeviceCommunicationControllerChangeEventArgs()
                        {
                            Type = DeviceCommunicationControllerChangeEventArgs.Types.SyncRecieved,
                            Msg = e.Msg,
                            Option = e.Option
                        });
                        break;
                    }
                case AMTDeviceControllerChangeEventArgs.Types.IPConfig:
                    {
                        this.OnChange(new DeviceCommunicationControllerChangeEventArgs()
                        {
                            Type = DeviceCommunicationControllerChangeEventArgs.Types.IPConfig,
                            Msg = e.Msg,
                            Option = e.Option
                        });
                        break;
                    }
                case AMTDeviceControllerChangeEventArgs.Types.NeedVersionUpdate:
                    {
                        this.OnChange(new DeviceCommunicationControllerChangeEventArgs()
                        {
                            Type = DeviceCommunicationControllerChangeEventArgs.Types.NeedVersionUpdate,
                            Msg = e.Msg,
                            Option = e.Option
                        });

                        break;
                    }
                case AMTDeviceControllerChangeEventArgs.Types.ErrorFromDevice:
                    {
                        this.OnChange(new DeviceCommunicationControllerChangeEventArgs()
                        {
                            Type = DeviceCommunicationControllerChangeEventArgs.Types.ErrorFromDevice,
                            Msg = e.Msg,
                            Option = e.Option
                        });

                        break;
                    }
            }
        }

        /// <summary>
        /// An out-of-range index is ignored. The device is disconnected before removal so its sync
        /// thread stops.
        /// </summary>
        public void RemoveAMTDeviceAt(int index)
        {
            if (AMTDevices.IsInRange(index))
            {
                // Disconnect waits up to about 3 seconds for the sync thread, so this call can
                // block that long.
                AMTDevices[index].Disconnect();
                AMTDevices.RemoveAt(index);
            }
        }


        /// <summary>
        /// Resizes the info list to match the device count, then copies fields only when they
        /// differ. The index must line up with SWS.Settings.AMTDataList. The id argument is not
        /// used.
        /// </summary>
        public void UpdateLiveDeviceInfos(string id)
        {
            // Example: with 3 devices and 5 infos, index 3 is removed twice, leaving 3; with 4
            // devices and 2 infos, 2 blank infos are appended.
            if (AMTDevices.Count < SynchronizedCollectionOfAMTDevicInfo.Count)
                while (AMTDevices.Count != SynchronizedCollectionOfAMTDevicInfo.Count) SynchronizedCollectionOfAMTDevicInfo.RemoveAt(AMTDevices.Count);
            else if (AMTDevices.Count > SynchronizedCollectionOfAMTDevicInfo.Count)
                while (AMTDevices.Count != SynchronizedCollectionOfAMTDevicInfo.Count) SynchronizedCollectionOfAMTDevicInfo.Add(new AMTDeviceInfo());

            for (int i = 0; i < AMTDevices.Count; i++)
            {

                AMTDeviceInfo Dest = SynchronizedCollectionOfAMTDevicInfo[i];
                // ID and Name are read from the settings list, while IsConnected and IsBusy are
                // read from the controller.
                if (Dest.ID != SWS.Settings.AMTDataList[i].ID.ToString())
                    Dest.ID = SWS.Settings.AMTDataList[i].ID.ToString();
                if (Dest.Name != SWS.Settings.AMTDataList[i].Name)
                    Dest.Name = SWS.Settings.AMTDataList[i].Name;
                if (Dest.IsConnected != AMTDevices[i].IsConnected)
                    Dest.IsConnected = AMTDevices[i].IsConnected;
                // IsBusy with no name is true for any holder, including the internal SetVDC rents.
                bool isBusy = AMTDevices[i].IsBusy();
                if (Dest.IsBusy != isBusy)
                    Dest.IsBusy = isBusy;
            }
        }

        /// <summary>
        /// Keeps AMTDevices in index step with the settings list: extra controllers are dropped
        /// from the end and missing ones are added. Dropped controllers are not disconnected here.
        /// </summary>
        public void UpdateAMTDevices()
        {
            //remove
            if (AMTDevices.Count > SWS.Settings.AMTDataList.Count)
            {
                // Example: 5 controllers and 3 settings gives RemoveRange(3, 2), which drops
                // indices 3 and 4.
                AMTDevices.RemoveRange(SWS.Settings.AMTDataList.Count, AMTDevices.Count - SWS.Settings.AMTDataList.Count);
            }

            for (int i = 0; i < SWS.Settings.AMTDataList.Count; i++)
            {
                AMTData settingData = SWS.Settings.AMTDataList[i];
                if (i < AMTDevices.Count)  //OverWrite
                {
                    AMTDeviceController amt = AMTDevices[i];
                    // This is a reference comparison, so an edited copy of the settings replaces
                    // the data and the connection's LAN settings, while the same object left in
                    // place does not.
                    if (amt.AMTData != settingData)
                    {
                        amt.AMTData = settingData;
                        // The connection's LanData is replaced in place, and the controller is not
                        // reconnected here.
                        amt.Connection.LanData = amt.AMTData.LanData;
                    }
                }
                else
                {
                    // Entries beyond the current count become fresh, unconnected controllers.
                    AddAMTDevice(SWS.Settings.AMTDataList[i]);
                }
            }
        }

        /// <summary>
        /// The returned index is the same index that string and byte requests take as their option.
        /// </summary>
        public int GetIndexOfServerByServerID(int serverID)
        {
            int res = -1;
            // Returns the first match, or -1 when no device has that server ID.
            for (int i = 0; i < AMTDevices.Count && res == -1; i++)
                if (AMTDevices[i].AMTData.LanData.ID == serverID) res = i;
            return res;
        }

        public void DisconnectAll()
        {
            // Each Disconnect waits for its own sync thread, so the total wait grows with the
            // number of connected devices.
            for (int i = 0; i < AMTDevices.Count; i++)
            {
                AMTDevices[i].Disconnect();
            }
        }

        /// <summary>
        /// The option string is a device index, and 0 when it is unreadable. An unknown request
        /// name parses to the enum's default value. A bad index throws, and the catch turns that
        /// into an empty reply.
        /// </summary>
        public string NotifyRequest_String(string sourceID, string rqst, string option)
        {
            string res = "";
            try
            {
                int opt = 0;
                int.TryParse(option, out opt);
                Enum.TryParse(rqst, out InterCommunicationCommands InterCommCommand);
                switch (InterCommCommand)
                {
                    case InterCommunicationCommands.Connect:
                        AMTDevices[opt].Connect();
                        break;
                    case InterCommunicationCommands.Disconnect:
                        AMTDevices[opt].Disconnect();
                        break;
                    // The caller's sourceID becomes the tenant, and the sync loop pauses for this
                    // device until GiveBack.
                    case InterCommunicationCommands.Rent:
                        AMTDevices[opt].Rent(sourceID);
                        break;
                    case InterCommunicationCommands.GiveBack:
                        // GiveBack clears the tenant whoever asks, not just the current holder.
                        AMTDevices[opt].GiveBack();
                        break;
                    case InterCommunicationCommands.SetVDC:
                        // The bool result is discarded, so the reply is empty whether the toggle
                        // ran or the device was busy.
                        AMTDevices[opt].SetVDC_CtrlD();
                        break;
                    // The change takes effect in the next sync command that the device loop
                    // builds.
                    case InterCommunicationCommands.IsSilentFalse:
                        AMTDevices[opt].AMTData.IsSilent = false;
                        break;
                    case InterCommunicationCommands.IsSilentTrue:
                        AMTDevices[opt].AMTData.IsSilent = true;
                        break;
                    case InterCommunicationCommands.LiveData:
                        // LiveData is a single shared object that is filled field by field and
                        // then serialized.
                        UpdateLiveDeviceInfos(sourceID);
                        LiveData.LastChangedDateTime = DateTimeOfChangeSWS;
                        // These are references to the device's own data, so GetXml serializes
                        // whatever state they hold at that moment.
                        LiveData.AMTData = AMTDevices[opt].AMTData;
                        LiveData.ReceivePacketData = AMTDevices[opt].RecivePacketData;
                        // Sends a copy of the list, so the serialized packet is not affected by
                        // later resizing.
                        LiveData.AMTDeviceInfoList = SynchronizedCollectionOfAMTDevicInfo.ToList();
                        // A successful LiveData request is the only branch that returns a
                        // non-empty string.
                        res = LiveData.GetXml(false).ToString();
                        break;
                    case InterCommunicationCommands.OpenPreferences:
                        // The raw option string is forwarded as Option without being parsed as an
                        // index.
                        this.OnChange(new DeviceCommunicationControllerChangeEventArgs()
                        {
                            Type = DeviceCommunicationControllerChangeEventArgs.Types.OpenPreferences,
                            Option = option
                        });
                        break;
                    case InterCommunicationCommands.OnOpenAboutUs:
                        this.OnChange(new DeviceCommunicationControllerChangeEventArgs()
                        {
                            Type = DeviceCommunicationControllerChangeEventArgs.Types.OpenAboutUs
                        });
                        break;
                    case InterCommunicationCommands.StartSendSync:
                        // The device loop picks this up on its next pass and sends one full sync.
                        AMTDevices[opt].StartSendSync = true;
                        break;
                    case InterCommunicationCommands.SettingChange:
                        this.OnChange(new DeviceCommunicationControllerChangeEventArgs()
                        {
                            Type = DeviceCommunicationControllerChangeEventArgs.Types.SettingChange,
                            Option = option
                        });
                        break;
                }
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// Sends raw bytes straight to the device even when it is rented by someone else. A
        /// one-byte array means the index was invalid or no reply came.
        /// </summary>
        public byte[] NotifyRequest_Byte(string sourceID, byte[] rqst, string option)
        {
            int opt = 0;
            int.TryParse(option, out opt);
            if (!AMTDevices.IsInRange(opt))
                return new byte[1];
            // When there is no reply outside flash mode, SendAndRecieve disconnects the device and
            // schedules a reconnect, so a raw request that gets no answer drops the link.
            AMProRecievePacket response = AMTDevices[opt].SendAndRecieve(new AMProSendPacket(rqst));

            return response == null ? new byte[1] : response.Data;
        }

        public void NotifyLog(string msg)
        {
            // AppLuncherController queues this and delivers it on its timer tick.
            OnChange(new DeviceCommunicationControllerChangeEventArgs()
            {
                Type = DeviceCommunicationControllerChangeEventArgs.Types.Log,
                Msg = msg
            });
        }
        public void Dispose()
        {
            // Device connections are not closed here; DisconnectAll does that.
            Timer.Stop();
            Timer.Dispose();
        }
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
        }

        public void RequestCloseAll()
        {
        }
    }

    internal class DeviceCommunicationControllerChangeEventArgs : EventArgs
    {
        /// <summary>
        /// AppLuncherController's switch turns each of these into its same-named type.
        /// </summary>
        public enum Types
        {
            Log,
            OpenPreferences,
            SyncRecieved,
            IPConfig,
            NeedVersionUpdate,
            ErrorFromDevice,
            OpenAboutUs,
            SettingChange,
        }

        public Types Type { get; set; }
        public string Msg { get; set; }
        public string Option { get; set; }
    }
}
