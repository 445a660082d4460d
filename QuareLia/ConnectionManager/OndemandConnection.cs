/*
 * Talks to a device over one short-lived TCP connection per exchange: Open_Communicate_Close opens
 * a client to IP and Port, writes one request, reads one reply into the caller's buffer and closes
 * it. IsConnected is a ping result rather than socket state, and Open checks it before connecting.
 * A request whose first byte is 199 carries a new address. IP and Port are taken from it, and the
 * method waits for that address to answer a ping instead of reading a reply.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
namespace QuareLia.ConnectionManager
{
    public class OnDemandConnection : IDisposable
    {
        private TcpClient client;

        public OnDemandConnection(string ip, int port)
        {
            IP = ip;
            Port = port;
        }

        ~OnDemandConnection() { }
        public string IP { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Sends a synchronous ping on every read; exceptions from Ping reach the caller.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                Ping ping = new Ping();
                return ping.Send(IP).Status == IPStatus.Success;
            }
        }

        /// <summary>
        /// Returns the byte count read, 1 after an address change, or -1 on failure; Close runs
        /// whether or not Open succeeded.
        /// </summary>
        public int Open_Communicate_Close(byte[] toSend, int sendLenght, ref byte[] receiveBuffer)
        {
            int recievedLenght = -1;
            try
            {
                if (Open())
                {
                    recievedLenght = Communicate(toSend, sendLenght, ref receiveBuffer);
                }

                Close();
            }
            catch
            {
                // ignored
            }

            return recievedLenght;
        }
        public bool Open()
        {
            try
            {
                if (IsConnected)
                {
                    // This constructor connects at once; the 3 s timeouts apply to later reads and
                    // writes.
                    client = new TcpClient(IP, Port)
                    {
                        ReceiveTimeout = 3000,
                        SendTimeout = 3000
                    };
                    return true;
                }
            }
            catch
            {
                // ignored
            }

            return false;
        }
        public int Communicate(byte[] toSend, int sendLenght, ref byte[] receiveBuffer)
        {
            int recievedLenght = -1;
            try
            {
                if (client != null)
                {
                    var stream = client.GetStream();
                    stream.Write(toSend, 0, sendLenght);
                    stream.Flush();
                    if (toSend[0] == 199)
                    {
                        // Bytes 4 to 7 form the dotted address, and bytes 20 and 21 the port, read
                        // as a 16-bit value in the machine's byte order.
                        IP = toSend[4] + "." + toSend[5] + "." + toSend[6] + "." + toSend[7];
                        Port = BitConverter.ToInt16(toSend, 20);
                        int counter = 0;
                        // Polls the new address up to 100 times, 10 ms apart, so for at least 1 s
                        // plus the time of each ping.
                        while (counter < 100)
                        {
                            counter++;
                            Thread.Sleep(10);
                            if (IsConnected)
                                return 1;
                        }
                        return -1;
                    }
                    recievedLenght = stream.Read(receiveBuffer, 0, receiveBuffer.Length);
                }
            }
            catch(Exception ee)
            {
                ee.ToString();
            }

            return recievedLenght;
        }
        public void Close()
        {
            if (client != null)
            {
                client.Close();
            }
        }
        public void Dispose()
        {
            try
            {
                Close();
                client = null;
            }
            catch
            {
                // ignored
            }
        }
    }
}
