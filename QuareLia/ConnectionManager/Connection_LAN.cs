/*
 * Keeps a TCP link to the device at LanData.IP and DevicePort alive and exchanges request and
 * reply packets over it. Connect starts a background thread that wakes every 500 ms. On each tick
 * it either tries to reconnect or counts ticks since data last arrived, dropping the link when too
 * many pass. SendAndReceive writes a packet, reads the reply, and resets that count whenever bytes
 * arrive. Outside flash mode it also strips leading 11 bytes and gathers a long sync reply over
 * several reads. TryToConnect and SendAndReceive lock the instance, so a reconnect and an exchange
 * never overlap on the same client.
 */
using QuareLia.DataManager;
using System.Media;
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
namespace QuareLia.ConnectionManager
{
    /// <summary>
    /// Event data pairing a received byte buffer with the number of valid bytes in it; Dispose
    /// releases nothing.
    /// </summary>
    public class RecieveEventArgs : EventArgs, IDisposable
    {
        public RecieveEventArgs() { }

        ~RecieveEventArgs() { }
        public byte[] Data { get; set; }
        public int Count { get; set; }

        public void Dispose()
        {
        }
    }



    public class ConnectionStatusEventArgs : EventArgs
    {
        public ConnectionStatusEventArgs() { }

        ~ConnectionStatusEventArgs() { }
        public bool IsConnected { get; set; }
    }



    public class Connection_LAN : IDisposable
    {
        /// <summary>
        /// Timer ticks since data last arrived; SendAndReceive zeroes it on any non-empty read, and
        /// the timer zeroes it before each reconnect attempt.
        /// </summary>
        private int noRecieveCounter;
        private TcpClient client;
        private bool isConnected;
        /// <summary>
        /// Stop flag for the timer loop: Disconnect sets it, and Connect clears it before starting
        /// a new thread.
        /// </summary>
        private bool disposeThreadTimer;
        public Thread ThreadTimer { get; set; }
        public LanData LanData { get; set; }

        public bool IsConnected
        {
            get
            {
                return isConnected;
            }

            // Setting false also closes the socket, so every path that marks the link down
            // releases the client too; setting true only stores the flag.
            private set
            {
                isConnected = value;

                if (!isConnected && client != null)
                    client.Close();
            }
        }
        /// <summary>
        /// When true, SendAndReceive keeps leading 11 bytes and skips sync reassembly.
        /// </summary>
        public bool InFlashMode { get; set; }

        public Connection_LAN(LanData lanData)
        {
            LanData = lanData;
        }

        ~Connection_LAN() { }
        public void Connect()
        {
            IsConnected = false;
            disposeThreadTimer = false;
            ThreadTimer = new Thread(ConnectionTimer_Tick);
            ThreadTimer.Start();
        }
        private void ConnectionTimer_Tick()
        {
            while (!disposeThreadTimer)
            {
                if (!IsConnected)
                {
                    noRecieveCounter = 0;
                    TryToConnect();
                }
                else if (IsConnected)
                {
                    noRecieveCounter++;
                    // With a 500 ms sleep per tick, the sixth tick without data (about 3 s) drops
                    // the link.
                    if (noRecieveCounter > 5)
                    {
                        noRecieveCounter = 0;
                        IsConnected = false;
                    }
                }
                Thread.Sleep(500);
            }
        }
        private void TryToConnect()
        {
            // Shares the instance lock with SendAndReceive, so a reconnect never replaces the
            // client in the middle of an exchange.
            lock (this)
            {
                if (!IsConnected)
                {
                    try
                    {
                        Ping ping = new Ping();
                        // A failed ping leaves the state unchanged, and the timer tries again on
                        // its next tick.
                        if (ping.Send(LanData.IP).Status == IPStatus.Success)
                        {
                            client = new TcpClient
                            {
                                ReceiveTimeout = 2000,
                                SendTimeout = 2000
                            };

                            // No callback is given; completion is found by polling Connected
                            // below, 20 times at 100 ms, so for about 2 s.
                            client.BeginConnect(LanData.IP, LanData.DevicePort, null, null);
                            int counter = 0;
                            while (counter < 20)
                            {
                                counter++;
                                Thread.Sleep(100);
                                if (client != null && client.Client != null && client.Connected)
                                {
                                    IsConnected = true;
                                    SystemSounds.Asterisk.Play();
                                    return;
                                }
                            }
                            // The connect did not complete in time, and marking the link down
                            // closes this client.
                            IsConnected = false;
                        }
                    }
                    catch
                    {
                        // Any ping or socket exception also leaves the link down, with the client
                        // closed if one was created.
                        IsConnected = false;
                    }
                }
            }
        }
        /// <summary>
        /// Stops the timer loop and closes the socket, then waits up to 300 × 10 ms = 3 s for the
        /// timer thread to leave the Running or sleeping state. The thread sees the flag after its
        /// current 500 ms sleep.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                disposeThreadTimer = true;
                IsConnected = false;
                int counter = 0;
                while (ThreadTimer != null &&
                    (ThreadTimer.ThreadState == ThreadState.Running ||
                    ThreadTimer.ThreadState == ThreadState.WaitSleepJoin)
                    && counter < 300)
                {
                    counter++;
                    Thread.Sleep(10);
                }
            }
            catch
            {
                // ignored
            }
        }
        /// <summary>
        /// Writes one request and returns the parsed reply, or null when not connected or when five
        /// read attempts give nothing usable.
        /// </summary>
        public AMProRecievePacket SendAndReceive(byte[] packet)
        {
            lock (this)
            {
                if (IsConnected)
                {
                    NetworkStream stream = client.GetStream();
                    int counter = 0;
                    byte[] data = new byte[290000];
                    int recievedByte = 0;
                    AMProRecievePacket recievePacket = null;
                    stream.Write(packet, 0, packet.Length);
                    stream.Flush();

                    // Up to five attempts; a read that times out after 2 s throws, is swallowed,
                    // and counts as one attempt.
                    while (counter < 5)
                    {
                        counter++;
                        try
                        {
                            recievedByte = stream.Read(data, 0, data.Length);
                            if (recievedByte > 0)
                            {
                                noRecieveCounter = 0;
                            }

                            // Outside flash mode, leading bytes equal to 11 are dropped by
                            // shifting the buffer left one place each; e.g. 11 11 5 7 with count 4
                            // becomes 5 7 with count 2.
                            while (data[0] == 11 && recievedByte > 0 && !InFlashMode)
                            {
                                for (int i = 0; i < recievedByte - 1; i++)
                                {
                                    data[i] = data[i + 1];
                                }

                                recievedByte--;
                            }

                            if (recievedByte > 0)
                            {
                                recievePacket = new AMProRecievePacket(data, recievedByte);

                                int total = recievedByte;
                                // A sync reply may announce more bytes than one read delivered;
                                // the first part is copied to dt and reads continue until the
                                // announced total is reached.
                                if (!InFlashMode && recievePacket.Type == SendAndRecievePacketTypes.Sync && total < recievePacket.Sync_NumberOfToltalByteSync)
                                {
                                    byte[] dt = new byte[290000];
                                    for (int i = 0; i < recievedByte; i++)
                                    {
                                        dt[i] = data[i];
                                    }

                                    while (recievePacket.Type == SendAndRecievePacketTypes.Sync && total < recievePacket.Sync_NumberOfToltalByteSync)
                                    {
                                        // The read size is capped by the space left in dt, so
                                        // total never passes 290000.
                                        recievedByte = stream.Read(data, 0, Math.Min(data.Length, dt.Length - total));
                                        if (recievedByte <= 0)
                                        {
                                            // A zero-length read means the peer closed, and the
                                            // catch below turns this into a failed attempt.
                                            throw new IOException("Incomplete sync packet");
                                        }

                                        for (int i = 0; i < recievedByte; i++)
                                        {
                                            dt[total + i] = data[i];
                                        }

                                        total += recievedByte;
                                    }

                                    recievePacket = new AMProRecievePacket(dt, total);
                                }

                                // Both branches only store true, since the setter closes the
                                // client only on false.
                                if (!InFlashMode && (recievePacket.Type == SendAndRecievePacketTypes.Sync || recievePacket.Type == SendAndRecievePacketTypes.Start))
                                {
                                    IsConnected = true;
                                }
                                else
                                {
                                    isConnected = true;
                                }

                                return recievePacket;
                            }
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                    }

                    // Reached only when all five attempts failed, since success returns earlier;
                    // the link is dropped and the client closed.
                    if (counter == 5)
                    {
                        IsConnected = false;
                    }
                }

                return null;
            }
        }

        public void Dispose()
        {
        }
    }
}
