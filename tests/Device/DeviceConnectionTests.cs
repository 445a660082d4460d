using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using AMProAppLuncherController;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Global;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// The device link as the rooms use it: RoomController.Server is
    /// AppLuncherController.Instance.Communication.AMTDevices[0], and IntercommunicationController
    /// sends its commands as InterCommunicationCommands names to NotifyRequest_String. The device is
    /// the stand-in of stubs/Device, started here on a free loopback port.
    /// SWS.Settings and AppLuncherController.Instance are shared with the rooms' tests.
    /// </summary>
    [Collection("Constants.Path_Rooming")]
    public class DeviceConnectionTests : IDisposable
    {
        private readonly List<DeviceProcess> standIns = new List<DeviceProcess>();

        private int StartStandIn(string options = "")
        {
            var standIn = new DeviceProcess(options);
            standIns.Add(standIn);
            return standIn.Port;
        }

        private static AMTDeviceController ConnectTo(int port)
        {
            // The address is written into the shared settings that AMTDevices[0] connects with,
            // before Connect is called.
            LanData lanData = SWS.Settings.AMTDataList[0].LanData;
            lanData.DeviceIP = "127.0.0.1";
            lanData.DevicePort = port;
            AMTDeviceController server = AppLuncherController.Instance.Communication.AMTDevices[0];
            server.Connect();
            // Fails the test if the link is not up within the wait WatingforConnection allows.
            Assert.True(server.WatingforConnection(10));
            return server;
        }

        private static string Request(InterCommunicationCommands command)
        {
            // The last argument "0" selects the device at index 0, the one
            // SilentRequestsSwitchTheIndexedDevice checks.
            return AppLuncherController.Instance.Communication.NotifyRequest_String("test", command.ToString(), "0");
        }

        /// <summary>What IntercommunicationController.UpdateLiveData_And_TroubleshootConnection reads.</summary>
        private static AMTDeviceInfo LiveDevice()
        {
            CommunicationLiveData liveData = new CommunicationLiveData();
            // The reply is XML: it is parsed and the first device's info is returned.
            liveData.LoadXml(XElement.Parse(Request(InterCommunicationCommands.LiveData)));
            return liveData.AMTDeviceInfoList[0];
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times at 100 ms, about 10 s; the final assert fails the test if the
            // condition never held.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        [Fact]
        public void ConnectRunsTheSyncLoopAndLiveDataFollowsTheLink()
        {
            AMTDeviceController server = ConnectTo(StartStandIn());

            // The sync loop reads the IP configuration, then syncs: version and temperature arrive.
            WaitFor(() => server.RecivePacketData.DeviceVersion == Constants.VersionOfSoftwareInt.ToString() && server.RecivePacketData.TemperatureWithoutDegreee == "25");
            AMTDeviceInfo device = LiveDevice();
            Assert.True(device.IsConnected);
            Assert.False(device.IsBusy);

            // The live data is read right after the request with no wait, so the disconnect must
            // take effect during the request.
            Request(InterCommunicationCommands.Disconnect);
            Assert.False(LiveDevice().IsConnected);
        }

        [Fact]
        public void RentMakesTheDeviceBusyAndGiveBackFreesIt()
        {
            ConnectTo(StartStandIn());

            Request(InterCommunicationCommands.Rent);
            Assert.True(LiveDevice().IsBusy);
            Request(InterCommunicationCommands.GiveBack);
            Assert.False(LiveDevice().IsBusy);
        }

        [Fact]
        public void DeviceErrorInTheSyncReplyReachesRecivePacketData()
        {
            // Main error word 1 and P word bit 1 (P_Error_Earth_Connection).
            AMTDeviceController server = ConnectTo(StartStandIn("--error 1 --error-p 1"));

            WaitFor(() => server.RecivePacketData.Has_Error == 1);
            // The single P-word bit set yields exactly one entry in the error list.
            Assert.Single(server.RecivePacketData.ErrorsListShow);
        }

        [Fact]
        public void DeviceSyncsReachTheAppEvents()
        {
            // Nothing pumps the app events' timer here, so they wait in its queue.
            ConnectTo(StartStandIn());
            // ToArray searches a copy of the queue, since the sync loop may still be adding
            // events.
            WaitFor(() => AppLuncherController.Instance.EventQueue.ToArray().Any(e => e.Type == AppLuncherControllerChangeEventArgs.Types.SyncRecieved));
        }

        [Fact]
        public void SilentRequestsSwitchTheIndexedDevice()
        {
            using (DeviceCommunicationController communication = new DeviceCommunicationController())
            {
                AMTData device = communication.AMTDevices[0].AMTData;
                bool wasSilent = device.IsSilent;
                communication.NotifyRequest_String("test", InterCommunicationCommands.IsSilentFalse.ToString(), "0");
                Assert.False(device.IsSilent);
                communication.NotifyRequest_String("test", InterCommunicationCommands.IsSilentTrue.ToString(), "0");
                Assert.True(device.IsSilent);
                // Puts back the value found at the start.
                device.IsSilent = wasSilent;
            }
        }

        public void Dispose()
        {
            AppLuncherController.Instance.Communication.DisconnectAll();
            foreach (DeviceProcess standIn in standIns)
                standIn.Dispose();
        }
    }
}
