/*
 * Acts as a client of the shared communication component reached through
 * AppLuncherController.Instance.Communication, sending each command as its enum name plus an
 * option string, usually DeviceIndex in decimal, with MyID as the source. Every outgoing request
 * depends on IsJoindToService; while it is false, string requests return "" and byte requests
 * return null without any call being made. Incoming messages enter through NotifyMessage, and
 * UpdateLiveData_And_TroubleshootConnection pulls an XML snapshot into LiveData; both report
 * through the Changed event. A failed live-data update counts toward a restart warning and rejoins
 * the service.
 */
using QuareLia;
using QuareLia.DataManager;
using System;

namespace LorroVan.Communication
{
    public class IntercommunicationController : IDisposable
    {

        /// <summary>
        /// Raised by NotifyMessage for the window and order commands, and by
        /// UpdateLiveData_And_TroubleshootConnection for LiveData and SettingChange.
        /// </summary>
        public event EventHandler<AMTDeviceControllerChangeEventArgs> Changed;
        void OnChanged(AMTDeviceControllerChangeEventArgs e)
        {
            Changed?.Invoke(this, e);
        }


        /// <summary>
        /// Newest settings-change time taken from LiveData; it stays DateTime.MinValue until the
        /// first successful update, and SettingChange is raised only when the service reports a
        /// later time.
        /// </summary>
        DateTime LastChangedDateTime;
        /// <summary>
        /// Sent as the source ID with every request; InitialServiceClient replaces the "MyID"
        /// default with the process id.
        /// </summary>
        private string myID = "MyID";
        /// <summary>
        /// Consecutive failed live-data updates; it is reset to 0 after a success and after
        /// reaching 10.
        /// </summary>
        int counterForRestartService = 0;

        /// <summary>
        /// With ForReport true nothing joins, so IsJoindToService stays false and requests return
        /// "" or null until JoinService is called.
        /// </summary>
        public IntercommunicationController(bool ForReport, object parent)
        {
            Parent = parent;
            LiveData = new CommunicationLiveData();
            if (!ForReport)
            {
                InitialServiceClient();
            }
        }

        ~IntercommunicationController()
        {
        }


        public string MyID { get { return myID; } set { myID = value; } }

        public bool IsJoindToService { get; set; }
        public CommunicationLiveData LiveData { get; set; }
        /// <summary>
        /// Read through whatever LiveData currently holds, so the value reflects the last
        /// successful LoadXml.
        /// </summary>
        public RecivePacketData RecivePacket { get { return LiveData.ReceivePacketData; } }
        public AMTData AMTData { get { return LiveData.AMTData; } }
        public int DeviceIndex { get; set; }
        public bool IsConnected { get; set; }
        public bool IsBusy { get; set; }
        public bool IsConnectedAndNotBusy { get { return IsConnected && !IsBusy; } }

        public object Parent { get; set; }

        public string ParentName
        {
            get
            {
                // Left-aligns to at least 20 characters without truncating: for a RoomController
                // the text is Type, six spaces, then RandomName; any other parent, or null, gives
                // "Null" padded to 20.
                return string.Format("{0,-20}", (Parent == null) ? "Null" : ((Parent is Room.RoomController) ? (Parent as Room.RoomController).Type.ToString() + "      " + (Parent as Room.RoomController).RandomName : "Null"));
            }
        }
        private void InitialServiceClient()
        {
            // The process id, as a decimal string, identifies this process to the communication
            // component.
            MyID = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
            JoinService();
        }

        /// <summary>
        /// Only sets the flag; no call reaches the communication component here.
        /// </summary>
        public void JoinService()
        {
            IsJoindToService = true;
        }



        public void LeaveService()
        {

            IsJoindToService = false;
        }
        /// <summary>
        /// Addresses commands to the communication controller's known app id; the reply string goes
        /// back to the caller.
        /// </summary>
        private string RequestCommunicationController_String(InterCommunicationCommands rqst, string option)
        {
            return Request_String(rqst, option, KnownAppIDs.CommunicationController.ToString());
        }
        /// <summary>
        /// Returns "" when not joined, so a caller that parses the reply gets an empty string, not
        /// an exception from here.
        /// </summary>
        private string Request_String(InterCommunicationCommands rqst, string option, params string[] destinationIDs)
        {
            string result = "";

            if (IsJoindToService)
                result = AMProAppLuncherController.AppLuncherController.Instance.Communication.NotifyRequest_String(MyID, rqst.ToString(), option);

            return result;
        }
        /// <summary>
        /// Same call as Request_String, but the reply is discarded.
        /// </summary>
        private void SendMessage(InterCommunicationCommands rqst, string option, params string[] destinationIDs)
        {
            if (IsJoindToService)
                AMProAppLuncherController.AppLuncherController.Instance.Communication.NotifyRequest_String(MyID, rqst.ToString(), option);
        }
        /// <summary>
        /// Sends the packet bytes with DeviceIndex as a decimal string; the null returned when not
        /// joined is treated by SendAndRecieve as a failed exchange.
        /// </summary>
        private byte[] RequestCommunicationController_Byte(AMProSendPacket packet)
        {
            byte[] result = null;

            if (IsJoindToService)
                result = AMProAppLuncherController.AppLuncherController.Instance.Communication.NotifyRequest_Byte(MyID, packet.Data, string.Format("{0}", DeviceIndex));

            return result;
        }

        /// <summary>
        /// Unparseable options leave index at 0, and unknown commands become InvalidCMD and are
        /// ignored. Only the three window and order commands raise Changed.
        /// </summary>
        public void NotifyMessage(string sourceID, string rqst, string option)
        {
            int index = 0;
            int.TryParse(option, out index);

            InterCommunicationCommands Rqst = InterCommunicationCommands.InvalidCMD;
            // Enum.TryParse is case-sensitive and also accepts numeric strings, so "3" maps to
            // whichever member has value 3.
            Enum.TryParse(rqst, out Rqst);
            switch (Rqst)
            {


                case InterCommunicationCommands.CloseWindow:
                    // For messages produced by CloseWindow in this class, Option holds the
                    // serialized orders XML.
                    OnChanged(new AMTDeviceControllerChangeEventArgs() { Type = AMTDeviceControllerChangeEventArgs.Types.CloseWindowCMD, Option = option });
                    break;

                case InterCommunicationCommands.RequestVccOrders:
                    OnChanged(new AMTDeviceControllerChangeEventArgs() { Type = AMTDeviceControllerChangeEventArgs.Types.RequestVccOrders, Option = option });
                    break;

                case InterCommunicationCommands.VccOrders:
                    OnChanged(new AMTDeviceControllerChangeEventArgs() { Type = AMTDeviceControllerChangeEventArgs.Types.VccOrders, Option = option });
                    break;
                default:
                    break;
            }
        }
        public string NotifyRequest_String(string sourceID, string rqst, string option)
        {

            string Result = "";

            int index = 0;
            int.TryParse(option, out index);

            InterCommunicationCommands Rqst = InterCommunicationCommands.InvalidCMD;
            Enum.TryParse(rqst, out Rqst);

           
            return Result;
        }


        /// <summary>
        /// The reply is discarded; connection state is only updated by the next live-data poll.
        /// </summary>
        public void Connect()
        {


            RequestCommunicationController_String(InterCommunicationCommands.Connect, string.Format("{0}", DeviceIndex));


        }
        public void Disconnect(bool waitForDisconnect = true, bool connectAfterAFewSecond = false)
        {

            RequestCommunicationController_String(InterCommunicationCommands.Disconnect, string.Format("{0}", DeviceIndex));



        }

        public void Rent(string tenantName)
        {
            RequestCommunicationController_String(InterCommunicationCommands.Rent, string.Format("{0}", DeviceIndex));

        }

        public void GiveBack()
        {

            RequestCommunicationController_String(InterCommunicationCommands.GiveBack, string.Format("{0}", DeviceIndex));



        }

        /// <summary>
        /// A null reply triggers Disconnect(false, true) and returns null. Disconnect ignores both
        /// flags and only sends Disconnect.
        /// </summary>
        public AMProRecievePacket SendAndRecieve(AMProSendPacket packet)
        {
            AMProRecievePacket result = null;
            // When not joined this is null, and the Disconnect that follows sends nothing either,
            // because it is gated on the same flag.
            byte[] resultBytes = RequestCommunicationController_Byte(packet);

            if (resultBytes == null)
            {
                Disconnect(false, true);
            }
            else
                result = new AMProRecievePacket(resultBytes, resultBytes.Length);
            if (result == null)
            {
                Disconnect(false, true);
            }

            return result;
        }


        public void SetVDC()
        {
            RequestCommunicationController_String(InterCommunicationCommands.SetVDC, string.Format("{0}", DeviceIndex));
        }

        public void SetIsSilentToFalse()
        {
            RequestCommunicationController_String(InterCommunicationCommands.IsSilentFalse, string.Format("{0}", DeviceIndex));
        }

        public void SetIsSilentToTrue()
        {
            RequestCommunicationController_String(InterCommunicationCommands.IsSilentTrue, string.Format("{0}", DeviceIndex));
        }

        public void StartSendSync()
        {
            RequestCommunicationController_String(InterCommunicationCommands.StartSendSync, string.Format("{0}", DeviceIndex));
        }

        public void SettingChange()
        {
            RequestCommunicationController_String(InterCommunicationCommands.SettingChange, string.Format("{0}", DeviceIndex));
        }

        public void UpdateLiveData_And_TroubleshootConnection()
        {
            if (IsJoindToService)
            {
                string result = "";
                try
                {
                    // An empty reply when not joined, or any malformed XML, makes XElement.Parse
                    // throw, which counts as a failed update in the catch below.
                    result = RequestCommunicationController_String(InterCommunicationCommands.LiveData, DeviceIndex.ToString());
                    LiveData.LoadXml(System.Xml.Linq.XElement.Parse(result));
                    // Both flags come from the DeviceIndex entry of the device list just loaded;
                    // any exception in these steps takes the failure path.
                    IsConnected = LiveData.AMTDeviceInfoList[DeviceIndex].IsConnected;
                    IsBusy = LiveData.AMTDeviceInfoList[DeviceIndex].IsBusy;
                    // Copies the GPS sync status from the received packet into the global settings
                    // on every successful update.
                    Global.SWS.Settings.GeneralSettings.GPSSyncStatus = RecivePacket.Sync_GPSSyncStatus;
                    // LiveData is raised on every successful update, before any SettingChange.
                    OnChanged(new AMTDeviceControllerChangeEventArgs() { Type = AMTDeviceControllerChangeEventArgs.Types.LiveData });

                    // On the first success LastChangedDateTime is MinValue, so SettingChange
                    // fires; if the service also reports MinValue, DateTime.Now is stored instead,
                    // so later updates that still report MinValue raise nothing.
                    if (LastChangedDateTime == DateTime.MinValue || LastChangedDateTime < LiveData.LastChangedDateTime)
                    {
                        LastChangedDateTime = LiveData.LastChangedDateTime == DateTime.MinValue ? DateTime.Now : LiveData.LastChangedDateTime;
                        OnChanged(new AMTDeviceControllerChangeEventArgs() { Type = AMTDeviceControllerChangeEventArgs.Types.SettingChange });
                    }

                    // Only consecutive failures count toward the restart warning.
                    counterForRestartService = 0;
                }
                catch (Exception)
                {


                    counterForRestartService++;

                    // The warning needs UseService, but the counter resets either way, so with
                    // UseService on it appears once every 10 consecutive failures.
                    if (counterForRestartService == 10)
                    {
                        if (Global.SWS.Settings.UseService)
                        {
                            MySystem.Windows.Forms.MessageBox.Show("Service connection has faced problems, Service must be Restart, this may cause you to disconnect from your device. ", "Error In Connection", MySystem.Windows.Forms.MessageBoxButtons.OK, MySystem.Windows.Forms.MessageBoxIcon.Warning);
                            Utilities.Diagnostics_Print("Parent: " + ParentName + "   client.UpdateLiveData_And_TroubleshootConnection ==>> catch ==>> RestartService\n" + "**********************************************\n\n");
                        }
                        counterForRestartService = 0;
                    }

                    // Every failure toggles the joined flag off and on before
                    // StartCommunicationController runs.
                    LeaveService();
                    JoinService();
                    StartCommunicationController();

                }

            }
            else
            {
                // When not joined, this call only rejoins; the next call performs the update.
                JoinService();

            }
        }

        public void OpenPreference(int selectTab)
        {

            // Sends the tab number as the option instead of DeviceIndex.
            RequestCommunicationController_String(InterCommunicationCommands.OpenPreferences, selectTab.ToString());


        }
        public void OnOpenAboutUs()
        {

            RequestCommunicationController_String(InterCommunicationCommands.OnOpenAboutUs, "");

        }

        private void StartCommunicationController()
        {
        }

        /// <summary>
        /// Exceptions from LeaveService are swallowed so disposal itself never throws.
        /// </summary>
        public void Dispose()
        {

            try
            {
                LeaveService();
            }
            catch
            {

            }
        }

        public void RequestVccOrders(string vccID, RoomToVccData data)
        {
            // The data's XML is sent unformatted as the option string.
            SendMessage(InterCommunicationCommands.RequestVccOrders, data.GetXml(false).ToString(System.Xml.Linq.SaveOptions.DisableFormatting), vccID);
        }

        public void SendRoomOrders(string roomID, VccOrders orders)
        {
            SendMessage(InterCommunicationCommands.VccOrders, orders.GetXml(false).ToString(System.Xml.Linq.SaveOptions.DisableFormatting), roomID);
        }

        public void CloseWindow(string roomID, VccOrders orders)
        {
            // ForceSave is true only while the XML is built, so the sent orders carry it and the
            // caller's object is set back to false; an exception from GetXml or SendMessage leaves
            // it true.
            orders.ForceSave = true;
            SendMessage(InterCommunicationCommands.CloseWindow, orders.GetXml(false).ToString(System.Xml.Linq.SaveOptions.DisableFormatting), roomID);
            orders.ForceSave = false;
        }
    }
}
