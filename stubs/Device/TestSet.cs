// Stands in for the firmware of the test set (the AMT device): the state behind the replies of the
// loopback device (Program.cs). It keeps what the program sent (DC value, hardware configuration,
// the states of a test, calibration, IP settings) and builds each reply from it. Request layouts
// follow 006 DataManager/DorvaVioDataImplementor.cs, reply layouts and lengths follow
// 006 DataManager/AMProRecievePacket.cs (InitVariable, NumberOFBYteAcordingToType,
// Sync_NumberOfToltalByteSync) and RecivePacketData.AnalyzeIpConfig. All integers little-endian.
// No relay is wired to the stand-in, so every state of a test ends on its own time-out.
using System;
using System.Collections.Generic;

namespace DeviceStandIn
{
    public class TestSet
    {
        // Type codes (006 SendAndRecievePacketTypes).
        private const int Start = 1, DC = 2, Sync = 4, HardwareConfig = 8, Alive = 12, FrameInfo = 16, Stop = 64,
            ImageSegment = 123, EndFlashImage = 167, ReadIpConfig = 183, WriteIpConfig = 199, ClearError = 2048, ResetHardware = 4096,
            UploadCalibration = 16384, DownloadCalibration = 32768, EraseCalibration = 32769;

        // Sync reply (AMProRecievePacket.InitVariable): fixed part of 743 bytes, then 24 bytes per result.
        private const int SyncFixedLength = 743, ResultLength = 24;
        private const int OffErrorMain = 4, OffSSP = 32, OffHourReal = 389, OffTimerAccuracy = 395,
            OffNumberOfResult = 403, OffTestEnd = 404, OffDCValue = 406, OffVersionOfHardware = 417,
            OffStartHours = 434, OffChangeFrameTime = 446, OffChangeFrameFrags = 450, OffNumberOfActual = 739;
        // Sync request: 41 bytes of fields, then 313 zero bytes or an embedded FrameInfo data packet.
        private const int SyncRequestFields = 41;
        // FrameInfo header packet (flag 0): total frag count @5, time-out (ms) @21, frame number @49.
        // FrameInfo data packet (flag 1): frag count @5, frame number @9, frags of 150 bytes from @13.
        private const int FragLength = 12 * 3 * 4 + 2 + 4, MaxFragsPerRequest = 60;
        // Result_Reason values used in the records.
        private const byte ReasonEndOfAllRepetition = 2, ReasonAnyChange = 21, ReasonStopTest = 30;
        private const int CalibrationInts = 244;

        private readonly object gate = new object();

        public int FirmwareVersion = 1000000;
        // The firmware in the program's image (its own version): run after a whole image is flashed.
        public int ImageVersion = 1000000;
        // A firmware image is sent as 448 segments of 1 KiB, numbered from 0.
        private const int ImageSegmentCount = 448;
        private int imageSegments;
        public int Serial = 1;
        public int ErrorMain, ErrorP, ErrorS, ErrorT, ErrorF;
        public int LanPort;

        private byte[] ip = { 127, 0, 0, 1 }, gateway = { 127, 0, 0, 1 }, subnet = { 255, 0, 0, 0 }, dns = { 127, 0, 0, 1 };
        private byte[] mac = { 2, 0, 0, 0, 0, 1 };
        private int minimumVersion;
        private int dcValue;
        private int[] calibration = new int[CalibrationInts];
        private DateTime startTime = DateTime.Now;

        // The test being loaded or played: one entry per state (frame).
        private class State
        {
            public int Frags, Received, TimeOutMs;
        }
        private List<State> states = new List<State>();
        private int frameCount;
        private bool loading, playing, testEndPending;
        private DateTime playStart;
        private int reported; // states whose start has been recorded
        private readonly Queue<byte[]> records = new Queue<byte[]>();

        public byte[] Answer(byte[] request)
        {
            lock (gate)
            {
                if (request.Length < 4)
                    return Int(Alive);
                int type = BitConverter.ToInt32(request, 0);
                switch (type)
                {
                    case Sync: return SyncReply(request);
                    case ReadIpConfig: return IpConfigReply();
                    case Start:
                        ClearTest();
                        startTime = DateTime.Now;
                        return Int(Start);
                    case HardwareConfig: return HardwareConfigReply(request);
                    case FrameInfo: return FrameInfoReply(request);
                    case Stop:
                        StopTest();
                        return Int(Stop);
                    case DC:
                        dcValue = request.Length >= 6 ? BitConverter.ToUInt16(request, 4) : 0;
                        byte[] dc = new byte[9];
                        Put(dc, 0, DC);
                        Put(dc, 4, dcValue);
                        dc[8] = request.Length >= 7 ? request[6] : (byte)0;
                        return dc;
                    case ClearError:
                        ErrorMain = ErrorP = ErrorS = ErrorT = ErrorF = 0;
                        return Int(ClearError);
                    case ResetHardware:
                        ClearTest();
                        dcValue = 0;
                        return Int(ResetHardware);
                    case UploadCalibration:
                        for (int i = 0; i < CalibrationInts; i++)
                            calibration[i] = 4 + 4 * i + 4 <= request.Length ? BitConverter.ToInt32(request, 4 + 4 * i) : 0;
                        return new byte[] { request[0], request[1], request[2], request[3], 1 };
                    case DownloadCalibration:
                        byte[] data = new byte[4 + 4 * CalibrationInts];
                        Put(data, 0, DownloadCalibration);
                        for (int i = 0; i < CalibrationInts; i++)
                            Put(data, 4 + 4 * i, calibration[i]);
                        return data;
                    case EraseCalibration:
                        calibration = new int[CalibrationInts];
                        return Int(EraseCalibration);
                    case WriteIpConfig:
                        if (request.Length >= 36)
                        {
                            ip = Slice(request, 4, 4);
                            gateway = Slice(request, 8, 4);
                            subnet = Slice(request, 12, 4);
                            dns = Slice(request, 16, 4);
                            minimumVersion = BitConverter.ToInt32(request, 26);
                            mac = Slice(request, 30, 6);
                        }
                        return Int(WriteIpConfig);
                    case ImageSegment:
                        if (request.Length >= 8 && BitConverter.ToInt32(request, 4) == 0)
                            imageSegments = 0;
                        if (request.Length >= 8 && BitConverter.ToInt32(request, 4) == imageSegments)
                            imageSegments++;
                        // The flash loop checks that the reply is the segment it sent.
                        return Slice(request, 8, Math.Max(0, request.Length - 8));
                    case EndFlashImage:
                        if (imageSegments == ImageSegmentCount)
                            FirmwareVersion = ImageVersion;
                        imageSegments = 0;
                        return Slice(request, 0, 4);
                    default:
                        // Alive, DCReset, ClearCounterErrorOvercurrent, KeyTrigger, TestLan, CheckRAM,
                        // SPITest, DCGetActualValue, ADDebug and the flash commands: acknowledged.
                        return Slice(request, 0, 4);
                }
            }
        }

        private byte[] IpConfigReply()
        {
            byte[] reply = new byte[40];
            Put(reply, 0, ReadIpConfig);
            Array.Copy(ip, 0, reply, 4, 4);
            Array.Copy(gateway, 0, reply, 8, 4);
            Array.Copy(subnet, 0, reply, 12, 4);
            Array.Copy(dns, 0, reply, 16, 4);
            Array.Copy(BitConverter.GetBytes((ushort)LanPort), 0, reply, 20, 2);
            Put(reply, 22, Serial);
            Put(reply, 26, FirmwareVersion);
            Put(reply, 30, minimumVersion);
            Array.Copy(mac, 0, reply, 34, 6);
            return reply;
        }

        /// <summary>
        /// A new hardware configuration starts loading a test: the device will ask for the frames
        /// one after another. The frame count sits 2 bytes further when the analog output mask
        /// (field 13) is present, which makes the packet 263 bytes instead of 260.
        /// </summary>
        private byte[] HardwareConfigReply(byte[] request)
        {
            ClearTest();
            int offFrameCount = request.Length >= 263 ? 71 : 69;
            frameCount = request.Length >= offFrameCount + 8 ? BitConverter.ToInt32(request, offFrameCount) : 0;
            loading = true;
            byte[] reply = new byte[100];
            Put(reply, 0, HardwareConfig);
            Put(reply, 4, frameCount);
            if (request.Length >= offFrameCount + 8)
                Put(reply, 8, BitConverter.ToInt32(request, offFrameCount + 4));
            return reply;
        }

        /// <summary>
        /// Test data of one frame comes as a header (flag 0) and then its frags (flag 1). Each reply
        /// names what the device wants next: (frame, first frag, frag count), frag count 0 for the
        /// header of the next frame, frame -1 when it has all frames; playing then starts.
        /// </summary>
        private byte[] FrameInfoReply(byte[] request)
        {
            int frame, startFrag = 0, count = 0;
            if (request.Length >= 53 && request[4] == 0)
            {
                frame = BitConverter.ToInt32(request, 49);
                State state = StateAt(frame);
                state.Frags = BitConverter.ToInt32(request, 5);
                state.TimeOutMs = BitConverter.ToInt32(request, 21);
                state.Received = 0;
                if (state.Frags > 0)
                    count = Math.Min(state.Frags, MaxFragsPerRequest);
                else
                    frame = NextFrameAfter(frame);
            }
            else if (request.Length >= 13)
            {
                frame = BitConverter.ToInt32(request, 9);
                State state = StateAt(frame);
                state.Received += BitConverter.ToInt32(request, 5);
                if (state.Received < state.Frags)
                {
                    startFrag = state.Received;
                    count = Math.Min(state.Frags - state.Received, MaxFragsPerRequest);
                }
                else
                    frame = NextFrameAfter(frame);
            }
            else
                frame = -1;
            byte[] reply = new byte[16];
            Put(reply, 0, FrameInfo);
            Put(reply, 4, frame);
            Put(reply, 8, startFrag);
            Put(reply, 12, count);
            return reply;
        }

        private int NextFrameAfter(int frame)
        {
            if (frame + 1 < frameCount)
                return frame + 1;
            loading = false;
            playing = true;
            playStart = DateTime.Now;
            records.Enqueue(Record(0, 0, 0, ReasonAnyChange));
            reported = 1;
            return -1;
        }

        private State StateAt(int frame)
        {
            while (states.Count <= frame)
                states.Add(new State());
            return states[Math.Max(frame, 0)];
        }

        private void ClearTest()
        {
            states.Clear();
            records.Clear();
            frameCount = 0;
            loading = playing = testEndPending = false;
        }

        /// <summary>
        /// Stop ends a test being loaded or played: the state on the outputs gets a record with the
        /// time it ran, and the next Sync reports test end.
        /// </summary>
        private void StopTest()
        {
            if (!loading && !playing)
                return;
            if (playing)
            {
                AddFinishedStates();
                if (playing)
                {
                    int begin = 0;
                    for (int i = 0; i < reported - 1; i++)
                        begin += states[i].TimeOutMs;
                    int elapsed = (int)(DateTime.Now - playStart).TotalMilliseconds;
                    records.Enqueue(Record(reported - 1, elapsed - begin, elapsed, ReasonStopTest));
                }
            }
            loading = playing = false;
            testEndPending = true;
        }

        /// <summary>
        /// Queues the records of the states whose time-out has passed: a state's first record marks
        /// its start (frame time 0, total time at the start), as the program measures a state from
        /// its first record to the next state's; the last state's end gets a record of its own.
        /// Times in the records are in 100 µs (the program divides them by 10000 to get seconds).
        /// </summary>
        private void AddFinishedStates()
        {
            int elapsed = (int)(DateTime.Now - playStart).TotalMilliseconds;
            int end = 0;
            for (int i = 0; i < states.Count; i++)
            {
                end += states[i].TimeOutMs;
                if (end > elapsed)
                    break;
                if (i + 1 < reported)
                    continue;
                if (i + 1 < states.Count)
                {
                    records.Enqueue(Record(i + 1, 0, end, ReasonAnyChange));
                    reported = i + 2;
                }
                else
                {
                    records.Enqueue(Record(i, states[i].TimeOutMs, end, ReasonEndOfAllRepetition));
                    playing = false;
                    testEndPending = true;
                }
            }
        }

        private static byte[] Record(int frame, int frameTimeMs, int totalTimeMs, byte reason)
        {
            byte[] record = new byte[ResultLength];
            Array.Copy(BitConverter.GetBytes((short)frame), 0, record, 4, 2);
            Put(record, 8, frameTimeMs * 10);
            Put(record, 12, totalTimeMs * 10);
            record[22] = reason;
            return record;
        }

        private byte[] SyncReply(byte[] request)
        {
            if (playing)
                AddFinishedStates();
            // The program reads the reply to a Sync carrying a frame change only as the change's
            // acknowledgement: records and test end wait for the next plain Sync.
            bool changeFrame = IsChangeFrame(request);
            int count = changeFrame ? 0 : Math.Min(records.Count, 255);
            bool testEnd = !changeFrame && testEndPending && count == records.Count;
            byte[] reply = new byte[SyncFixedLength + count * ResultLength];
            Put(reply, 0, Sync);
            Put(reply, OffErrorMain, ErrorMain);
            Put(reply, OffErrorMain + 4, ErrorP);
            Put(reply, OffErrorMain + 8, ErrorS);
            Put(reply, OffErrorMain + 12, ErrorT);
            Put(reply, OffErrorMain + 16, ErrorF);
            // SSP words 36..43 are the temperatures in tenths of a degree.
            for (int i = 36; i <= 43; i++)
                Array.Copy(BitConverter.GetBytes((short)250), 0, reply, OffSSP + 2 * i, 2);
            DateTime now = DateTime.Now;
            reply[OffHourReal] = (byte)now.Hour;
            reply[OffHourReal + 1] = (byte)startTime.Hour;
            reply[OffHourReal + 2] = (byte)now.Minute;
            reply[OffHourReal + 3] = (byte)startTime.Minute;
            reply[OffHourReal + 4] = (byte)now.Second;
            reply[OffHourReal + 5] = (byte)startTime.Second;
            // No GPS receiver: a high part of 900 reads as "Not Detected".
            Put(reply, OffTimerAccuracy, 900 * 1000000);
            reply[OffNumberOfResult] = (byte)count;
            reply[OffTestEnd] = (byte)(testEnd ? 1 : 0);
            reply[OffDCValue] = (byte)Math.Min(dcValue, 255);
            reply[OffVersionOfHardware] = 1;
            reply[OffStartHours] = (byte)startTime.Hour;
            reply[OffStartHours + 1] = (byte)startTime.Minute;
            reply[OffStartHours + 2] = (byte)startTime.Second;
            EchoChangeFrame(request, reply);
            Put(reply, OffNumberOfActual, 0);
            for (int i = 0; i < count; i++)
                Array.Copy(records.Dequeue(), 0, reply, SyncFixedLength + i * ResultLength, ResultLength);
            if (testEnd)
                testEndPending = false;
            return reply;
        }

        /// <summary>
        /// A Sync that carries a FrameInfo data packet (quick change of the running frame) is
        /// acknowledged with the change time and the first 60 values of its frags as received.
        /// </summary>
        private void EchoChangeFrame(byte[] request, byte[] reply)
        {
            if (!IsChangeFrame(request))
                return;
            int elapsed = playing ? (int)(DateTime.Now - playStart).TotalMilliseconds * 10 : 0;
            Put(reply, OffChangeFrameTime, Math.Max(elapsed, 1));
            int frags = BitConverter.ToInt32(request, SyncRequestFields + 5);
            for (int i = 0; i < 60; i++)
            {
                int offset = SyncRequestFields + 13 + (i / 36) * FragLength + (i % 36) * 4;
                if (i / 36 < frags && offset + 4 <= request.Length)
                    Put(reply, OffChangeFrameFrags + 4 * i, BitConverter.ToInt32(request, offset));
            }
        }

        private static bool IsChangeFrame(byte[] request)
            => request.Length >= SyncRequestFields + 13 && BitConverter.ToInt32(request, SyncRequestFields) == FrameInfo && request[SyncRequestFields + 4] == 1;

        private static byte[] Int(int value)
        {
            return BitConverter.GetBytes(value);
        }

        private static void Put(byte[] target, int offset, int value)
        {
            Array.Copy(BitConverter.GetBytes(value), 0, target, offset, 4);
        }

        private static byte[] Slice(byte[] source, int offset, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(source, offset, result, 0, Math.Min(length, Math.Max(0, source.Length - offset)));
            return result;
        }
    }
}
