/*
 * Controls one device over a LAN connection and keeps its state in step with it. Connect opens the
 * connection and starts a background thread that runs SendSync, which polls the device only while
 * it is connected, not rented and not in flash mode. The loop first asks for the IP configuration;
 * once SendAndRecieve has analyzed that reply, later passes send sync commands built from AMTData.
 * SendAndRecieve routes each reply into RecivePacketData and raises Changed. A missing reply
 * outside flash mode triggers a disconnect with a delayed reconnect. Rent and GiveBack mark
 * exclusive use by a named tenant, which pauses the loop while a one-off command is sent.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using QuareLia.DataManager;
using QuareLia.ConnectionManager;
using QuareLia.Global;
using QuareLia;

namespace AMProAppLuncherController
{
    public class AMTDeviceController
    {
        /// <summary>
        /// Ends the SendSync loop when set by Disconnect; Connect clears it, and
        /// ConnectAfterDisconnect reads it to learn whether someone reconnected in the meantime.
        /// </summary>
        private bool disposeSyncThread;
        /// <summary>
        /// While false, each loop pass asks for the IP configuration instead of syncing;
        /// SendAndRecieve sets it after analyzing an IP config reply, and it is cleared again on
        /// Disconnect and on lost connection.
        /// </summary>
        private bool disableSendIpConfigCommand;

        /// <summary>
        /// Handlers receive null as sender, so they must rely on the event args alone.
        /// </summary>
        internal event EventHandler<AMTDeviceControllerChangeEventArgs> Changed;
        private void OnChanged(AMTDeviceControllerChangeEventArgs e)
        {
            Changed?.Invoke(null, e);
        }

        string tenantName = "";

        /// <summary>
        /// Set on every connected pass and cleared after the first clear, so RecivePacketData is
        /// reset once per loss of connection rather than on every idle pass.
        /// </summary>
        private bool ClearRecievePacket = true;


        #region Constructors

        public AMTDeviceController(AMTData amtData)
        {
            AMTData = amtData;
            Connection = new Connection_LAN(amtData.LanData);
            RecivePacketData = new RecivePacketData();

            // Starting values sent by SetVDC_CtrlD when the device reports a DC value of 0.
            Old_DCValue = 110;
            Old_TimeFault = 1;
        }
        #endregion

        #region Properties
        public string TenantName
        {
            get
            {
                return tenantName;
            }
            set
            {
                tenantName = value;
            }
        }

        public string Name
        {
            get
            {
                return Connection.LanData.Name;
            }
        }

        public AMTData AMTData { get; set; }
        public Thread SyncThreadTimer { get; set; }

        public Connection_LAN Connection { get; set; }
        public bool IsConnected
        {
            get
            {
                return Connection.IsConnected;
            }
        }

        /// <summary>
        /// Calls IsBusy with its default empty name, so any tenant at all counts as busy here.
        /// </summary>
        public bool IsConnectedAndNotBusy
        {
            get
            {
                return IsConnected && !IsBusy();
            }
        }

        public bool StartSendSync { get; set; }

        public int Old_DCValue { get; set; }
        public int Old_TimeFault { get; set; }

        public bool InFlashMode
        {
            get
            {
                return Connection.InFlashMode;
            }
            set
            {
                Connection.InFlashMode = value;
            }

        }

        public RecivePacketData RecivePacketData { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The parameter shadows the field; the comparison uses the TenantName property against the
        /// argument. Example: rented as "SetVDC", IsBusy("SetVDC") is false and IsBusy() is true;
        /// when not rented it is always false.
        /// </summary>
        public bool IsBusy(string tenantName = "")
        {
            return !string.IsNullOrEmpty(TenantName) && TenantName != tenantName;
        }

        /// <summary>
        /// If the previous sync thread is still alive it is reused: clearing disposeSyncThread lets
        /// it carry on instead of exiting.
        /// </summary>
        public void Connect()
        {
            if (IsConnected)
                return;

            Connection.Connect();

            disposeSyncThread = false;
            if (SyncThreadTimer != null && SyncThreadTimer.IsAlive)
                return;
            SyncThreadTimer = new Thread(SendSync);
            SyncThreadTimer.Start();
        }

        /// <summary>
        /// Runs on SyncThreadTimer until disposeSyncThread is set; any exception in a pass is
        /// swallowed so the loop keeps going.
        /// </summary>
        public void SendSync()
        {
            while (!disposeSyncThread)
            {
                try
                {
                    if (IsConnected && !IsBusy() && !InFlashMode)
                    {
                        ClearRecievePacket = true;
                        AMProRecievePacket recievePacket = null;
                        if (!disableSendIpConfigCommand)
                        {

                            recievePacket = SendAndRecieve(AMProDataImplementor.GeneralSettings_GetReadIpConfigCommand());
                            // DeviceVersion has just been filled by AnalyzeIpConfig inside
                            // SendAndRecieve; a non-numeric value makes int.Parse throw, which the
                            // outer catch absorbs.
                            if (recievePacket != null && Constants.VersionOfSoftwareInt != int.Parse(RecivePacketData.DeviceVersion))
                            {
                                // Option carries the device ID so listeners know which device
                                // needs an update.
                                OnChanged(new AMTDeviceControllerChangeEventArgs()
                                {
                                    Type = AMTDeviceControllerChangeEventArgs.Types.NeedVersionUpdate,
                                    Option = this.Connection.LanData.ID.ToString()
                                });
                                Thread.Sleep(1500);
                            }
                        }
                        else
                        {
                            // StartSendSync is a one-shot request: one sync goes out with the
                            // second flag true, and the flag is cleared even if no reply came.
                            if (StartSendSync == true)
                            {
                                recievePacket = SendAndRecieve(new AMProSendPacket(
                                    AMProDataImplementor.GetSyncCommand(AMTData.EnableDancingLight, true, AMTData.IsSilent, AMTData.EnableEarth, AMTData.Switch1, AMTData.Switch2, AMTData.Disable_Error_Overcurrent, AMTData.Disable_Error_Thermal, AMTData.Disable_Error_OvercurrentBinary9,
                                    AMTData.Komak_Start_Test_Stage0_Turn_ON_Command,
                                    AMTData.Komak_Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay,
                                    AMTData.Komak_Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave,
                                    AMTData.Komak_End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO,
                                     AMTData.PWM_Set_For_Test, AMTData.CombinationCable_IsVoltage, AMTData.MaximumTemperatureTotal,
                                    default(SendQuickAndAnswer), null, 0, 0, AMTData.TimeForIgnoreOVOfBinary, 3)));

                                if (recievePacket == null)
                                {
                                    // The two Msg codes let a listener tell whether the one-shot
                                    // or the regular sync failed.
                                    OnChanged(new AMTDeviceControllerChangeEventArgs()
                                    {
                                        Type = AMTDeviceControllerChangeEventArgs.Types.ErrorFromDevice,
                                        Msg = "156777"
                                    });
                                }
                                StartSendSync = false;
                            }
                            else
                            {
                                recievePacket = SendAndRecieve(new AMProSendPacket(
                                    AMProDataImplementor.GetSyncCommand(AMTData.EnableDancingLight, false, AMTData.IsSilent, AMTData.EnableEarth, AMTData.Switch1, AMTData.Switch2, AMTData.Disable_Error_Overcurrent, AMTData.Disable_Error_Thermal, AMTData.Disable_Error_OvercurrentBinary9,
                                    AMTData.Komak_Start_Test_Stage0_Turn_ON_Command,
                                    AMTData.Komak_Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay,
                                    AMTData.Komak_Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave,
                                    AMTData.Komak_End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO,
                                     AMTData.PWM_Set_For_Test, AMTData.CombinationCable_IsVoltage, AMTData.MaximumTemperatureTotal,
                                    default(SendQuickAndAnswer), null, 0, 0, AMTData.TimeForIgnoreOVOfBinary, 4)));

                                if (recievePacket == null)
                                {
                                    OnChanged(new AMTDeviceControllerChangeEventArgs()
                                    {
                                        Type = AMTDeviceControllerChangeEventArgs.Types.ErrorFromDevice,
                                        Msg = "156778"
                                    });
                                }
                            }
                            // After a failed send SendAndRecieve has already set
                            // disposeSyncThread, so the loop skips the pause and ends after the
                            // connection check below.
                            if (recievePacket != null)
                                Thread.Sleep(1500);
                        }
                        recievePacket?.Dispose();
                        recievePacket = null;
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }

                    // Resetting disableSendIpConfigCommand makes the next connection start with an
                    // IP config request again.
                    if (!this.Connection.IsConnected)
                    {
                        if (ClearRecievePacket) RecivePacketData.ClearAndInitialValues();
                        ClearRecievePacket = false;
                        disableSendIpConfigCommand = false;
                    }


                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// GiveBack runs first so a rented device does not stay marked busy after reconnecting.
        /// </summary>
        public void Disconnect(bool waitForDisconnect = true, bool connectAfterAFewSecond = false, bool changeFlashMode = true)
        {
            GiveBack();
            Connection.Disconnect();
            disposeSyncThread = true;
            // SendAndRecieve passes false because it can run on the sync thread itself, which
            // would otherwise wait on its own state until the cap.
            if (waitForDisconnect)
            {
                WaitingForDisconnect();
            }
            disableSendIpConfigCommand = false;
            if (changeFlashMode) InFlashMode = false;

            // The reconnect runs on its own thread so this call returns without the 5-second wait.
            if (connectAfterAFewSecond)
            {
                Thread thread = new Thread(ConnectAfterDisconnect);
                thread.Start();
            }
        }

        /// <summary>
        /// Polls every 10 ms up to 300 times, about 3 seconds, and stops early once the sync thread
        /// is neither running nor sleeping.
        /// </summary>
        private void WaitingForDisconnect(int maximumCountOfTrying = 300)
        {
            int count = 0;
            while (SyncThreadTimer != null &&
                ((SyncThreadTimer.ThreadState == ThreadState.Running || SyncThreadTimer.ThreadState == ThreadState.WaitSleepJoin)
                && (count < maximumCountOfTrying)))
            {
                count++;
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Waits up to 500 × 10 ms, about 5 seconds; if Connect clears disposeSyncThread during the
        /// wait the loop ends early and no second connect is made.
        /// </summary>
        private void ConnectAfterDisconnect()
        {
            int maximumCountOfTrying = 500;
            int count = 0;
            while (disposeSyncThread == true && count != maximumCountOfTrying) //5 second
            {
                count++;
                Thread.Sleep(10);
            }
            if (disposeSyncThread == true && count >= maximumCountOfTrying) this.Connect();
        }


        /// <summary>
        /// An exception from the send leaves the result null, while one thrown during analysis
        /// keeps the received packet; the caller disposes whatever is returned.
        /// </summary>
        public AMProRecievePacket SendAndRecieve(AMProSendPacket packet)
        {
            AMProRecievePacket recivedPacket = null;
            try
            {
                recivedPacket = Connection.SendAndReceive(packet.Data);

                if (recivedPacket != null)
                {
                    if (recivedPacket.Type == SendAndRecievePacketTypes.Sync)
                    {
                        RecivePacketData.AnalyzeSync(recivedPacket, AMTData);
                        OnChanged(new AMTDeviceControllerChangeEventArgs()
                        {
                            Type = AMTDeviceControllerChangeEventArgs.Types.SyncRecieved
                        });
                    }
                    else if (recivedPacket.Type == SendAndRecievePacketTypes.ReadIpConfig)
                    {
                        RecivePacketData.AnalyzeIpConfig(recivedPacket);
                        disableSendIpConfigCommand = true;
                        OnChanged(new AMTDeviceControllerChangeEventArgs()
                        {
                            Type = AMTDeviceControllerChangeEventArgs.Types.IPConfig
                        });
                    }
                }
            }
            catch
            {
            }

            // With no reply outside flash mode the device is disconnected without waiting, and a
            // reconnect is attempted about 5 seconds later.
            if (recivedPacket == null && !Connection.InFlashMode)
            {
                Disconnect(false, true);
            }

            return recivedPacket;
        }

        /// <summary>
        /// Overwrites any current tenant; callers check IsConnectedAndNotBusy first.
        /// </summary>
        public void Rent(string tenantName)
        {
            TenantName = tenantName;
        }
        public void GiveBack()
        {
            TenantName = "";
        }

        /// <summary>
        /// Polls every 100 ms, MaximumWaitingSecond × 10 times, so 3 gives about 3 seconds; zero or
        /// less returns the current state at once.
        /// </summary>
        public bool WatingforConnection(int MaximumWaitingSecond)
        {
            int count = 0;
            while (IsConnected == false && count < MaximumWaitingSecond * 10)
            {
                count++;
                Thread.Sleep(100);
            }
            return IsConnected;
        }

        /// <summary>
        /// Toggles DC output: if the device reports DC_Value 0 it sends Old_DCValue (110 by
        /// default), otherwise 0. It returns true whenever the command was sent, whether or not a
        /// reply came.
        /// </summary>
        public bool SetVDC_CtrlD()
        {
            if (IsConnectedAndNotBusy)
            {
                // Renting makes SendSync skip its passes so the sync thread does not send at the
                // same time.
                Rent("SetVDC");
                AMProRecievePacket res = SendAndRecieve(
                    AMProDataImplementor.GetVdcCommand(false, 0, RecivePacketData.DC_Value == 0 ? Old_DCValue : 0, false, 0, Old_TimeFault)
                    );
                GiveBack();
                res?.Dispose();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same rent, send and give-back pattern as SetVDC_CtrlD, with the reply disposed and
        /// ignored.
        /// </summary>
        public bool SetVDCMaximumCurrentReset()
        {
            if (IsConnectedAndNotBusy)
            {
                Rent("SetVDCMaximumCurrentReset");
                AMProRecievePacket res = SendAndRecieve(
                    AMProDataImplementor.GetVdcMaximumCurrentResetCommand()
                    );
                GiveBack();
                res?.Dispose();
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Msg holds an error code for ErrorFromDevice; Option holds the device ID for
    /// NeedVersionUpdate.
    /// </summary>
    internal class AMTDeviceControllerChangeEventArgs : EventArgs
    {
        public enum Types
        {
            SyncRecieved,
            IPConfig,
            NeedVersionUpdate,
            ErrorFromDevice
        }

        public Types Type { get; set; }
        public string Msg { get; set; }
        public string Option { get; set; }
    }

}
