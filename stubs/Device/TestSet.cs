// Stands in for the firmware of the test set (the AMT device): the state behind the replies of the
// loopback device (Program.cs). It keeps what the program sent (DC value, hardware configuration,
// the states of a test, calibration, IP settings) and builds each reply from it. Request layouts
// follow QuareLia/DataManager/AMProDataImplementor.cs, reply layouts and lengths follow
// QuareLia/DataManager/AMProRecievePacket.cs (InitVariable, NumberOFBYteAcordingToType,
// Sync_NumberOfToltalByteSync) and RecivePacketData.AnalyzeIpConfig. All integers little-endian.
// While a test plays it measures the outputs each state drives (the states' output tables) and
// reports them as actual values, as a hardware-version-1 set whose measuring lags and gains the
// program corrects (MasterController.CalculateLineItemActualMainAndItsRMS). A state ends on its
// time-out, on the space key (KeyTrigger) when it has that trigger, or on its binary-input trigger.
// No test object is wired unless Program.cs's options simulate one: TripMs and ContactOhm (binary
// inputs 1 and 10, the contact-resistance voltmeter inputs, read that resistance times the current
// the outputs source). With TripMs, a play that switches binary outputs commands a breaker: its
// contacts (all binary inputs: set = closed) close TripMs after each close command and open TripMs
// after each open command, and keep their position until the next, across states. The close and
// open outputs are those of the CB test's output mode (hardware configuration, CB_BinOutMode); a
// command is an output that short-circuits, at a switching time or at its state's start. The
// breaker stands closed before the play unless its first command is a close. A play without
// switching times (quick, sequencer and room tests) wires a relay: all binary inputs operate TripMs
// after each state starts, and are at rest again when the next state starts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceStandIn
{
    public class TestSet
    {
        // Type codes (QuareLia SendAndRecievePacketTypes).
        private const int Start = 1, DC = 2, Sync = 4, HardwareConfig = 8, Alive = 12, FrameInfo = 16, Stop = 64,
            ImageSegment = 123, EndFlashImage = 167, ReadIpConfig = 183, WriteIpConfig = 199, ClearError = 2048, ResetHardware = 4096, KeyTrigger = 8192,
            UploadCalibration = 16384, DownloadCalibration = 32768, EraseCalibration = 32769;

        // Sync reply (AMProRecievePacket.InitVariable): fixed part of 743 bytes, then 24 bytes per result.
        private const int SyncFixedLength = 743, ResultLength = 24;
        private const int OffErrorMain = 4, OffSSP = 32, OffHourReal = 389, OffTimerAccuracy = 395,
            OffNumberOfResult = 403, OffTestEnd = 404, OffDCValue = 406, OffVersionOfHardware = 417,
            OffStartHours = 434, OffChangeFrameTime = 446, OffChangeFrameFrags = 450, OffNumberOfActual = 739;
        // Sync request: 41 bytes of fields, then 313 zero bytes or an embedded FrameInfo data packet.
        private const int SyncRequestFields = 41;
        // FrameInfo header packet (flag 0, AMProDataImplementor.GetTestDataCommand): total frag count @5,
        // frame type @9, termination type @11, trigger conditions of binary inputs 1-8 @12, trigger logic
        // @20, time-out @21, trigger minimum time @25, delay after trigger @29 (ms), frame number @49,
        // binary output short circuit at the start (bit o) @33, binary output o's switching times (ms
        // after the state start, the previous switching) @53 + 16 o + 4 k, time reference from the
        // state @130.
        // FrameInfo data packet (flag 1): frag count @5, frame number @9, frags of 150 bytes from @13:
        // amplitude, phase and frequency (thousandths) of the 12 outputs, binary outputs, ramp time (ms).
        private const int FragLength = 12 * 3 * 4 + 2 + 4, MaxFragsPerRequest = 60, Outputs = 12, BinaryInputs = 10;
        // Result_Reason values used in the records.
        private const byte ReasonEndOfAllRepetition = 2, ReasonAnyChange = 21, ReasonStopTest = 30;
        // A record's trigger flag (AMProRecievePacket.Sync_ResultData, byte 17): the state's
        // binary-input trigger held there (start of its delay), or its delay ended the state there.
        private const byte EndOfDelay = 1, StartOfDelay = 2;
        private const int CalibrationInts = 244;
        // The close and open outputs (bit o) of each CB output mode (QuareLia CBBinaryoutputMode, in the
        // hardware configuration: bin1_bin2 ... bin3_bin4, Series).
        private static readonly int[] CloseOutputs = { 1, 1, 1, 2, 2, 4, 5 }, OpenOutputs = { 2, 4, 8, 4, 8, 8, 10 };
        // Connection_LAN reads a reply into 290000 bytes; actual values that don't fit wait.
        private const int MaxReply = 290000;
        // The program skips the first 26 actual values (Constants.StartOfActualAfterCalibration);
        // a non-zero first one marks that layout (MasterController.LoadXmlAnalogActualValue).
        private const int ActualHeader = 26;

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
        // The simulated test object (Program.cs): none when negative.
        public int TripMs = -1;
        public double ContactOhm = -1;

        private byte[] ip = { 127, 0, 0, 1 }, gateway = { 127, 0, 0, 1 }, subnet = { 255, 0, 0, 0 }, dns = { 127, 0, 0, 1 };
        private byte[] mac = { 2, 0, 0, 0, 0, 1 };
        private int minimumVersion;
        private int dcValue;
        private int[] calibration = new int[CalibrationInts];
        private DateTime startTime = DateTime.Now;

        // The test being loaded or played: one entry per state (frame), with its output tables.
        private class State
        {
            public int Frags, Received, TimeOutMs, Type, Termination, Logic, MinTimeMs, DelayMs, CommandMs, Shorted;
            public int[] Switching = new int[16];
            public bool TimeFromState;
            public byte[] Conditions = new byte[8];
            public List<int[]> Tables = new List<int[]>();
            public List<int> RampMs = new List<int>();
        }
        private List<State> states = new List<State>();
        private int frameCount;
        private bool loading, playing, testEndPending;
        private DateTime playStart;
        // The state on the outputs, when it started and whether the test object operated in it (ms
        // from the play start); when the space key came; when each state started; when the test ended.
        private int current, currentStart, keyAt = -1, playEnd;
        private bool operated;
        // The breaker: whether the play commands one, its position before the play and as
        // reported, its commands so far ({ms from the play start, 1: close}, in time order) and
        // how many were reported.
        private bool breaker, closedAtStart, closed;
        private readonly List<int[]> commands = new List<int[]>();
        private int reported, binOutMode;
        // The running state's first record, when its binary-input trigger holds (ms into it, -1:
        // not yet) and when that ends the state (int.MaxValue: it doesn't).
        private byte[] first;
        private int holdsAt = -1, delayEnd = int.MaxValue;
        private readonly List<int> starts = new List<int>();
        private readonly Queue<byte[]> records = new Queue<byte[]>();
        // What the hardware configuration asks to be measured, and the actual values not yet sent:
        // pairs of (signal << 26 | time in NumberOf100u × 100 µs, value in thousandths).
        private bool showActual, headerPending;
        private readonly bool[] showOutput = new bool[Outputs], showInput = new bool[BinaryInputs];
        private int numberOf100u = 4, nextSample;
        private readonly List<int> actual = new List<int>();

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
                        headerPending = true;
                        actual.Clear();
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
                    case KeyTrigger:
                        if (playing)
                        {
                            keyAt = Elapsed();
                            Advance(keyAt);
                        }
                        return Int(KeyTrigger);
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
                        // Alive, DCReset, ClearCounterErrorOvercurrent, TestLan, CheckRAM,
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
        /// (field 13) is present, and the calibration mode byte (field 24) comes with it, which makes
        /// the packet 263 bytes instead of 260. Fields 29-32 say what to measure: actual values on,
        /// the 12 outputs, binary inputs 1-10, and the time step (NumberOf100u).
        /// </summary>
        private byte[] HardwareConfigReply(byte[] request)
        {
            ClearTest();
            int offFrameCount = request.Length >= 263 ? 71 : 69;
            frameCount = request.Length >= offFrameCount + 8 ? BitConverter.ToInt32(request, offFrameCount) : 0;
            int offShowActual = offFrameCount + (request.Length >= 263 ? 40 : 39);
            if (request.Length >= offShowActual + 27)
            {
                showActual = request[offShowActual] != 0;
                for (int i = 0; i < Outputs; i++)
                    showOutput[i] = request[offShowActual + 1 + i] != 0;
                for (int i = 0; i < BinaryInputs; i++)
                    showInput[i] = request[offShowActual + 13 + i] != 0;
                numberOf100u = Math.Max(1, BitConverter.ToInt32(request, offShowActual + 23));
            }
            if (request.Length > offShowActual + 44)
                binOutMode = Math.Min(request[offShowActual + 44], (byte)6);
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
        /// header of the next frame, frame -1 when it has all frames; playing then starts. Frame -1
        /// is also the answer to data of a frame the test doesn't have (no more data wanted).
        /// </summary>
        private byte[] FrameInfoReply(byte[] request)
        {
            int frame = request.Length >= 53 && request[4] == 0 ? BitConverter.ToInt32(request, 49)
                : request.Length >= 13 ? BitConverter.ToInt32(request, 9) : -1;
            int startFrag = 0, count = 0;
            if (frame < 0 || frame >= frameCount)
                frame = -1;
            else if (request[4] == 0)
            {
                State state = StateAt(frame);
                state.Frags = BitConverter.ToInt32(request, 5);
                state.Type = request[9];
                state.Termination = request[11];
                Array.Copy(request, 12, state.Conditions, 0, 8);
                state.Logic = request[20];
                state.TimeOutMs = BitConverter.ToInt32(request, 21);
                state.MinTimeMs = Math.Max(0, BitConverter.ToInt32(request, 25));
                state.DelayMs = Math.Max(0, BitConverter.ToInt32(request, 29));
                state.CommandMs = 0;
                state.Shorted = request[33];
                for (int o = 0; o < 4; o++)
                {
                    int at = BitConverter.ToInt32(request, 53 + 16 * o);
                    if (at > 0 && (state.CommandMs == 0 || at < state.CommandMs))
                        state.CommandMs = at;
                    for (int k = 0; k < 4; k++)
                        state.Switching[4 * o + k] = BitConverter.ToInt32(request, 53 + 16 * o + 4 * k);
                }
                state.TimeFromState = request.Length > 130 && request[130] != 0;
                state.Received = 0;
                state.Tables.Clear();
                state.RampMs.Clear();
                if (state.Frags > 0)
                    count = Math.Min(state.Frags, MaxFragsPerRequest);
                else
                    frame = NextFrameAfter(frame);
            }
            else
            {
                State state = StateAt(frame);
                state.Received += ReadFrags(request, 5, state.Tables, state.RampMs);
                if (state.Received < state.Frags)
                {
                    startFrag = state.Received;
                    count = Math.Min(state.Frags - state.Received, MaxFragsPerRequest);
                }
                else
                    frame = NextFrameAfter(frame);
            }
            byte[] reply = new byte[16];
            Put(reply, 0, FrameInfo);
            Put(reply, 4, frame);
            Put(reply, 8, startFrag);
            Put(reply, 12, count);
            return reply;
        }

        /// <summary>
        /// Appends the frags of a FrameInfo data packet (its frag count at <paramref name="at"/>, the
        /// frags 8 bytes later) to a state's output tables; returns how many it carried.
        /// </summary>
        private static int ReadFrags(byte[] packet, int at, List<int[]> tables, List<int> rampMs)
        {
            int count = BitConverter.ToInt32(packet, at);
            for (int k = 0; k < count; k++)
            {
                int frag = at + 8 + k * FragLength;
                int[] table = new int[Outputs * 3];
                for (int i = 0; i < table.Length && frag + FragLength <= packet.Length; i++)
                    table[i] = BitConverter.ToInt32(packet, frag + 4 * i);
                tables.Add(table);
                rampMs.Add(frag + FragLength <= packet.Length ? BitConverter.ToInt32(packet, frag + FragLength - 4) : 0);
            }
            return count;
        }

        private int NextFrameAfter(int frame)
        {
            if (frame + 1 < frameCount)
                return frame + 1;
            loading = false;
            playing = true;
            playStart = DateTime.Now;
            current = currentStart = nextSample = reported = 0;
            operated = false;
            keyAt = -1;
            starts.Add(0);
            List<int[]> firstCommands = states.Select(s => Commands(s, 0)).FirstOrDefault(c => c.Count > 0);
            breaker = TripMs >= 0 && states.Any(s => s.CommandMs > 0) && firstCommands != null;
            closed = closedAtStart = breaker && firstCommands[0][1] == 0;
            commands.Clear();
            if (breaker)
                commands.AddRange(Commands(states[0], 0));
            records.Enqueue(first = Record(0, 0, 0, ReasonAnyChange, closed ? 0xFF : 0));
            return -1;
        }

        private State StateAt(int frame)
        {
            while (states.Count <= frame)
                states.Add(new State());
            return states[frame];
        }

        private void ClearTest()
        {
            states.Clear();
            records.Clear();
            starts.Clear();
            frameCount = 0;
            loading = playing = testEndPending = false;
        }

        private int Elapsed() => (int)(DateTime.Now - playStart).TotalMilliseconds;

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
                int now = Elapsed();
                Advance(now);
                if (playing)
                {
                    records.Enqueue(Record(current, now - currentStart, now, ReasonStopTest, operated || closed ? 0xFF : 0));
                    playEnd = now;
                }
            }
            loading = playing = false;
            testEndPending = true;
        }

        /// <summary>
        /// Plays the states up to <paramref name="now"/> (ms from the play start) and queues their
        /// records: the relay's operation (all binary inputs set) or each move of the breaker, and
        /// each state's end, which is the next state's first record (frame time 0, total time at its
        /// start, inputs at rest or where the breaker stands), as the program measures a state from
        /// its first record to the next state's; the last state's end gets a record of its own. The
        /// record at which the state's binary-input trigger holds (its first, or the operation) is
        /// flagged as the start of the trigger's delay, the end the delay brings as its end. Times in
        /// the records are in 100 µs (the program divides them by 10000 to get seconds).
        /// </summary>
        private void Advance(int now)
        {
            while (playing)
            {
                State s = states[current];
                int trip = TripMs < 0 || breaker ? -1 : s.CommandMs + TripMs;
                int end = EndOf(s, trip);
                if (holdsAt == 0)
                    first[17] = StartOfDelay;
                if (trip >= 0 && !operated && currentStart + trip <= Math.Min(now, end))
                {
                    records.Enqueue(Record(current, trip, currentStart + trip, ReasonAnyChange, 0xFF, holdsAt == trip ? StartOfDelay : (byte)0));
                    operated = true;
                }
                for (; breaker && reported < commands.Count && commands[reported][0] + TripMs <= Math.Min(now, end); reported++)
                {
                    int at = commands[reported][0] + TripMs;
                    if (closed != (commands[reported][1] == 1))
                        records.Enqueue(Record(current, at - currentStart, at, ReasonAnyChange, (closed = !closed) ? 0xFF : 0));
                }
                if (end > now)
                    return;
                byte delay = end == delayEnd ? EndOfDelay : (byte)0;
                if (current + 1 < states.Count)
                {
                    current++;
                    currentStart = end;
                    starts.Add(end);
                    operated = false;
                    keyAt = -1;
                    if (breaker)
                    {
                        commands.RemoveAll(c => c[0] >= end);
                        commands.AddRange(Commands(states[current], end));
                    }
                    records.Enqueue(first = Record(current, 0, end, ReasonAnyChange, closed ? 0xFF : 0, delay));
                }
                else
                {
                    records.Enqueue(Record(current, end - currentStart, end, ReasonEndOfAllRepetition, operated || closed ? 0xFF : 0, delay));
                    playing = false;
                    testEndPending = true;
                    playEnd = end;
                }
            }
        }

        /// <summary>
        /// When the running state ends (ms from the play start; int.MaxValue: not yet known): on its
        /// time-out (a time-out sent as 1e16 s, "none", overflows to a negative number), on the space
        /// key when its termination type (QuareLia Trigger.StateTerminationTypes) has it, or when its
        /// binary-input trigger holds, plus the trigger's minimum time and delay, when it has that
        /// (<see cref="delayEnd"/>). The trigger is watched in every state (<see cref="holdsAt"/>).
        /// </summary>
        private int EndOf(State s, int trip)
        {
            int end = s.TimeOutMs >= 0 ? currentStart + s.TimeOutMs : int.MaxValue;
            if (keyAt >= currentStart && (s.Termination == 1 || s.Termination == 3 || s.Termination == 5 || s.Termination == 6))
                end = Math.Min(end, keyAt);
            holdsAt = TriggerHolds(s, false) ? 0 : trip >= 0 && TriggerHolds(s, true) ? trip : -1;
            delayEnd = holdsAt >= 0 && (s.Termination == 2 || s.Termination == 4 || s.Termination == 5 || s.Termination == 6)
                ? currentStart + holdsAt + s.MinTimeMs + s.DelayMs : int.MaxValue;
            return Math.Min(end, delayEnd);
        }

        /// <summary>
        /// The trigger logic of a state over binary inputs 1-8 (QuareLia Trigger.TriggerConditions: 0, 1,
        /// 0->1, 1->0, either, X = not used) at its start (all at rest) or when the test object
        /// operates (all set at once). And holds when every used condition does (so with none it
        /// holds at once), Or when one does, as the program assesses a trigger
        /// (Utilities.CalcMeasurementAssessementTime); other logics never end a state.
        /// </summary>
        private static bool TriggerHolds(State s, bool operating)
        {
            bool and = s.Logic == 0, result = and;
            if (!and && s.Logic != 1)
                return false;
            foreach (byte condition in s.Conditions)
            {
                if (condition > 4)
                    continue;
                bool holds = operating ? condition == 1 || condition == 2 || condition == 4 : condition == 0;
                result = and ? result && holds : result || holds;
            }
            return result;
        }

        private static byte[] Record(int frame, int frameTimeMs, int totalTimeMs, byte reason, int inputs, byte delay = 0)
        {
            byte[] record = new byte[ResultLength];
            Array.Copy(BitConverter.GetBytes((short)frame), 0, record, 4, 2);
            Put(record, 8, frameTimeMs * 10);
            Put(record, 12, totalTimeMs * 10);
            record[16] = (byte)inputs;
            record[17] = delay;
            record[22] = reason;
            return record;
        }

        /// <summary>
        /// Samples what the test set measures up to <paramref name="untilMs"/>: each output asked for
        /// (signals 0-11) every 3 × NumberOf100u × 100 µs and binary input (signals 18-27) every
        /// NumberOf100u × 100 µs, as the program's curves expect (MasterController.CalculatePointByTimeAnySignal). Outputs read
        /// with the measuring lag and gain of hardware version 1 that the program takes off again;
        /// binary inputs read volts in the units the program scales them by (inputs 1-8 mV, 9 µV,
        /// 10 10 µV), 1 V on an operated input.
        /// </summary>
        private void Measure(int untilMs)
        {
            if (!showActual)
                return;
            if (headerPending)
            {
                actual.Add(1);
                actual.AddRange(new int[ActualHeader - 1]);
                headerPending = false;
            }
            for (; nextSample * 3 * numberOf100u <= untilMs * 10; nextSample++)
            {
                double t = nextSample * 3 * numberOf100u / 10000.0;
                for (int c = 0; c < Outputs; c++)
                {
                    if (!showOutput[c])
                        continue;
                    double lag = c < 6 ? 0.001576 : 0.00159, gain = c < 6 ? 0.9982709839673058 : 0.999000999000999;
                    actual.Add(c << 26 | nextSample * 3);
                    actual.Add((int)Math.Round(Output(c, t - lag) * 1000 / gain));
                }
                for (int b = 0; b < BinaryInputs; b++)
                {
                    if (!showInput[b])
                        continue;
                    for (int step = nextSample * 3; step < nextSample * 3 + 3; step++)
                    {
                        double tb = step * numberOf100u / 10000.0;
                        double volts = ContactOhm >= 0 && (b == 0 || b == 9) ? ContactOhm * Enumerable.Range(6, 6).Sum(c => Math.Max(0, Output(c, tb))) : InputSet(tb) ? 1 : 0;
                        actual.Add((18 + b) << 26 | step);
                        actual.Add((int)Math.Round(volts * (b < 8 ? 1000 : b == 8 ? 1e6 : 1e5)));
                    }
                }
            }
        }

        /// <summary>
        /// Whether the test object had operated (the breaker stood closed) at <paramref name="t"/>
        /// (s from the play start).
        /// </summary>
        private bool InputSet(double t)
        {
            int i = StateIndexAt(t);
            if (breaker)
                return i >= 0 && commands.Aggregate(closedAtStart, (position, c) => c[0] + TripMs <= t * 1000 ? c[1] == 1 : position);
            return i >= 0 && TripMs >= 0 && t * 1000 >= starts[i] + states[i].CommandMs + TripMs;
        }

        /// <summary>
        /// The breaker commands of a state that starts at <paramref name="start"/> (ms from the play
        /// start), in time order: { when, 1 for close, 0 for open }. Each close or open output that is
        /// short-circuited at the start, or that a switching time short-circuits, commands then.
        /// </summary>
        private List<int[]> Commands(State s, int start)
        {
            List<int[]> result = new List<int[]>();
            for (int o = 0; o < 4; o++)
            {
                int close = CloseOutputs[binOutMode] >> o & 1;
                if (close == 0 && (OpenOutputs[binOutMode] >> o & 1) == 0)
                    continue;
                bool shorted = (s.Shorted >> o & 1) != 0;
                if (shorted)
                    result.Add(new[] { start, close });
                for (int k = 0, at = start; k < 4 && s.Switching[4 * o + k] > 0; k++)
                {
                    at += s.Switching[4 * o + k];
                    if (shorted = !shorted)
                        result.Add(new[] { at, close });
                }
            }
            return result.OrderBy(c => c[0]).ToList();
        }

        private int StateIndexAt(double t)
        {
            int i = starts.Count - 1;
            while (i >= 0 && starts[i] > t * 1000)
                i--;
            return t < 0 || (!playing && t * 1000 >= playEnd) ? -1 : i;
        }

        /// <summary>
        /// What output <paramref name="c"/> drives at <paramref name="t"/> (s from the play start),
        /// from the state's tables as the program models its outputs (MasterController
        /// NonTransientSignalCalcPPL, CalculateWave): a normal state sums its frags, a quick state
        /// plays its first, a step ramp plays step 1 + n for the second frag's ramp time and the reset
        /// (frag 0) for the first's, a continuous ramp goes from frag 0 to frag 1 over its time-out
        /// (plus frag 2); transient and tracking states aren't measured.
        /// </summary>
        private double Output(int c, double t)
        {
            int i = StateIndexAt(t);
            if (i < 0)
                return 0;
            State s = states[i];
            double ft = t - starts[i] / 1000.0, wave = 0;
            int count = s.Tables.Count;
            switch (s.Type)
            {
                case 0:
                case 3:
                    for (int k = 0; k < count; k++)
                        wave += Wave(s, s.Tables[k], c, ft, t);
                    return wave;
                case 2:
                    return count > 0 ? Wave(s, s.Tables[0], c, ft, t) : 0;
                case 1:
                    if (count < 2)
                        return 0;
                    int period = s.RampMs[0] + s.RampMs[1], ms = (int)(ft * 1000);
                    int n = period > 0 ? ms / period : 0;
                    return Wave(s, s.Tables[Math.Min(ms - n * period <= s.RampMs[1] ? 1 + n : 0, count - 1)], c, ft, t);
                case 5:
                    if (count < 2)
                        return 0;
                    double part = s.TimeOutMs > 0 ? Math.Min(1, ft * 1000 / s.TimeOutMs) : 0;
                    int[] from = s.Tables[0], to = s.Tables[1];
                    double df = (to[3 * c + 2] - from[3 * c + 2]) / 1000.0;
                    // The program's phase of a frequency ramp: 180 t² (f1 - f0) / time-out.
                    wave = Wave(s, from, c, ft, t, part, to, -180 * t * t * df / Math.Max(s.TimeOutMs / 1000.0, 1e-9));
                    return count > 2 ? wave + Wave(s, s.Tables[2], c, ft, t) : wave;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// One output as the program computes it (CalculateWave) from a table's amplitude (rms),
        /// phase (degrees) and frequency, taken <paramref name="part"/> of the way to
        /// <paramref name="to"/>'s; frequency 0 is a DC value decaying by the phase per second.
        /// </summary>
        private static double Wave(State s, int[] table, int c, double ft, double t, double part = 0, int[] to = null, double phaseAdd = 0)
        {
            to = to ?? table;
            double a = (table[3 * c] + part * (to[3 * c] - table[3 * c])) / 1000.0;
            double phase = (table[3 * c + 1] + part * (to[3 * c + 1] - table[3 * c + 1])) / 1000.0 + phaseAdd;
            double f = (table[3 * c + 2] + part * (to[3 * c + 2] - table[3 * c + 2])) / 1000.0;
            return f == 0 ? a * Math.Exp(-ft * phase) : a * Math.Sqrt(2) * Math.Sin(Math.PI * (2 * f * (s.TimeFromState ? ft : t) + phase / 180));
        }

        private byte[] SyncReply(byte[] request)
        {
            bool changeFrame = IsChangeFrame(request);
            int elapsed = Elapsed();
            if (playing)
                Advance(elapsed);
            if (playing || testEndPending)
                Measure(playing ? elapsed : playEnd);
            // The program reads the reply to a Sync carrying a frame change only as the change's
            // acknowledgement: records, actual values and test end wait for the next plain Sync.
            int count = changeFrame ? 0 : Math.Min(records.Count, 255);
            int values = changeFrame ? 0 : Math.Min(actual.Count, (MaxReply - SyncFixedLength - count * ResultLength) / 8 * 2);
            bool testEnd = !changeFrame && testEndPending && count == records.Count && values == actual.Count;
            byte[] reply = new byte[SyncFixedLength + count * ResultLength + 4 * values];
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
            Put(reply, OffNumberOfActual, values);
            for (int i = 0; i < count; i++)
                Array.Copy(records.Dequeue(), 0, reply, SyncFixedLength + i * ResultLength, ResultLength);
            for (int i = 0; i < values; i++)
                Put(reply, SyncFixedLength + count * ResultLength + 4 * i, actual[i]);
            actual.RemoveRange(0, values);
            if (testEnd)
                testEndPending = false;
            return reply;
        }

        /// <summary>
        /// A Sync that carries a FrameInfo data packet (quick change of the running frame) puts its
        /// frags on the outputs and is acknowledged with the change time and the first 60 values of
        /// its frags as received.
        /// </summary>
        private void EchoChangeFrame(byte[] request, byte[] reply)
        {
            if (!IsChangeFrame(request))
                return;
            int frame = BitConverter.ToInt32(request, SyncRequestFields + 9);
            if (playing && frame >= 0 && frame < states.Count)
            {
                states[frame].Tables.Clear();
                states[frame].RampMs.Clear();
                ReadFrags(request, SyncRequestFields + 5, states[frame].Tables, states[frame].RampMs);
            }
            int elapsed = playing ? Elapsed() * 10 : 0;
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
