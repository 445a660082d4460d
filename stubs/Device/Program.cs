// Stands in for the test set (the AMT device) that QuareLia ConnectionManager/Connection_LAN reaches
// over TCP: a plain server on 127.0.0.1 only. Each request the program writes is answered with one
// reply of the exact length the program checks; TestSet.cs builds the replies.
// Usage: mono DeviceStandIn.exe <port|0> [--version N] [--image-version N] [--serial N] [--error N]
//        [--error-p N] [--error-s N] [--error-t N] [--error-f N] [--trip-ms T] [--contact-ohm R] [-v]
//   port 0 takes a free port; the first line printed is "DeviceStandIn listening on 127.0.0.1:<port>".
//   --version: firmware version reported by ReadIpConfig (default 1000000, i.e. QuareLia 1.0.0.0 as
//   packed by Constants.VersionOfSoftwareInt, so no flash is forced).
//   --image-version: the version the device reports once the program has flashed a whole image
//   (default 1000000: the image the program ships is made for its own version).
//   --error*: device error words reported in every Sync (main word @4, P/S/T/F words @8..20) until
//   the program sends ClearError. -v prints one line per request.
//   A simulated test object, none by default: --trip-ms: a play that switches binary outputs
//   commands a breaker, whose contacts (all binary inputs) close or open T ms after each close or
//   open command and keep their position, across states; in a play without switching, all binary
//   inputs operate T ms after each state starts and are at rest again when the next state starts;
//   --contact-ohm: binary inputs 1 and 10 (the contact-resistance voltmeter inputs) read R ohm
//   times the current the outputs source.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            TestSet device = new TestSet();
            int port = -1;
            bool verbose = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--version": device.FirmwareVersion = int.Parse(args[++i]); break;
                    case "--image-version": device.ImageVersion = int.Parse(args[++i]); break;
                    case "--serial": device.Serial = int.Parse(args[++i]); break;
                    case "--error": device.ErrorMain = int.Parse(args[++i]); break;
                    case "--error-p": device.ErrorP = int.Parse(args[++i]); break;
                    case "--error-s": device.ErrorS = int.Parse(args[++i]); break;
                    case "--error-t": device.ErrorT = int.Parse(args[++i]); break;
                    case "--error-f": device.ErrorF = int.Parse(args[++i]); break;
                    case "--trip-ms": device.TripMs = int.Parse(args[++i]); break;
                    case "--contact-ohm": device.ContactOhm = double.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    case "-v": verbose = true; break;
                    default: port = int.Parse(args[i]); break;
                }
            }
            if (port < 0)
            {
                Console.Error.WriteLine("usage: DeviceStandIn.exe <port|0> [--version N] [--image-version N] [--serial N] [--error N] [--error-p|-s|-t|-f N] [--trip-ms T] [--contact-ohm R] [-v]");
                return 2;
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            device.LanPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            Console.WriteLine("DeviceStandIn listening on 127.0.0.1:" + device.LanPort);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, device, verbose)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client, TestSet device, bool verbose)
        {
            using (client)
            {
                try
                {
                    client.NoDelay = true;
                    NetworkStream stream = client.GetStream();
                    byte[] buffer = new byte[65536];
                    byte[] request;
                    while ((request = ReadRequest(client.Client, stream, buffer)) != null)
                    {
                        byte[] reply = device.Answer(request);
                        if (verbose)
                            Console.WriteLine("request {0} ({1} B) -> reply {2} B", request.Length >= 4 ? BitConverter.ToInt32(request, 0) : -1, request.Length, reply.Length);
                        // One write per reply: the program reads a reply with one Read.
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (IOException) { }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }
        }

        /// <summary>
        /// Requests carry no length field. The program writes each request at once and waits for
        /// the reply, so what arrives until the line stays quiet for 5 ms is one request.
        /// </summary>
        private static byte[] ReadRequest(Socket socket, NetworkStream stream, byte[] buffer)
        {
            int count = stream.Read(buffer, 0, buffer.Length);
            if (count <= 0)
                return null;
            MemoryStream request = new MemoryStream();
            request.Write(buffer, 0, count);
            while (socket.Poll(5000, SelectMode.SelectRead) && socket.Available > 0)
            {
                count = stream.Read(buffer, 0, buffer.Length);
                if (count <= 0)
                    break;
                request.Write(buffer, 0, count);
            }
            return request.ToArray();
        }
    }
}
