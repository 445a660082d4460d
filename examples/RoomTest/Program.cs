// The library's one example: a room test controller of LorroVan run end to end on the test set.
// Usage: RoomTest <room type> <shot values...> [--port N]
//   Distance R X ...             (impedance of each shot, ohm)
//   Overcurrent M ...            (multiple of the pickup current)
//   DifferentialNormal Ibias Idiff ...
//   DifferentialHarmonic Idiff Ixf% ...
//   VIStarting I V ...
//   Transducer Input ...
//   Meter I t ...                (current in A, test time in s)
//   Synchronizer dF dV ...
// The test file is saved to RoomTest-<room type>/ in the working folder, loaded back and run on the
// test set at 127.0.0.1:N; the HTML report is written beside it.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AMProAppLuncherController;
using LorroVan.AMProDifferential.Harmonic;
using LorroVan.AMProDifferential.Normal;
using LorroVan.AMProDistance;
using LorroVan.AMProOvercurrent;
using LorroVan.AMProTransducer;
using LorroVan.AMProVIStarting;
using LorroVan.DorvaVioMeter;
using LorroVan.DorvaVioSynchronizer;
using LorroVan.General;
using LorroVan.Medium;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using ZedGraph;

namespace RoomTest
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int portAt = Array.IndexOf(args, "--port");
            int port = portAt >= 0 ? int.Parse(args[portAt + 1]) : 0;
            string[] values = args.Where((a, i) => i > 0 && i != portAt && i != portAt + 1).ToArray();
            string[] rooms = { "Distance", "Overcurrent", "DifferentialNormal", "DifferentialHarmonic", "VIStarting", "Transducer", "Meter", "Synchronizer" };
            if (args.Length == 0 || port == 0 || !rooms.Contains(args[0]))
            {
                Console.Error.WriteLine("usage: RoomTest <" + string.Join("|", rooms) + "> <shot values...> --port N");
                return 2;
            }
            string room = args[0];
            string folder = Path.GetFullPath("RoomTest-" + room) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            Constants.Path_Rooming = folder;

            MediumController made = Create(room, InitialControllerTypes.WhitoutTimerAndSyncThread);
            int perShot = room == "Overcurrent" || room == "Transducer" ? 1 : 2;
            for (int i = 0; i + perShot <= values.Length; i += perShot)
                AddShot(made, values.Skip(i).Take(perShot).Select(double.Parse).ToArray());
            string file = folder + room + made.FileExtention;
            made.Save(file);

            MediumController test = Create(room, InitialControllerTypes.Normal);
            if (!test.Load(file, false))
            {
                Console.Error.WriteLine("could not load " + file);
                return 1;
            }
            test.Server.AMTData.LanData.DeviceIP = "127.0.0.1";
            test.Server.AMTData.LanData.DevicePort = port;
            test.Server.Connect();
            test.StartSyncTimerThread();
            bool ran = WaitFor(() => test.IsReadyToStart, 20) && Run(test);

            for (int p = 0; p < test.TestPackages.Count; p++)
            {
                TestInfo info = test.TestPackages[p].TestSets[0].TestInfoList[0];
                double[] sent = info.FrameInfoList[Math.Min(1, info.FrameInfoList.Count - 1)].FragInfoList[0].TableOutput[0];
                Console.WriteLine("package {0}: fault state V {1} A {2}", p + 1, string.Join(" ", sent.Take(6).Select(v => v.ToString("0.###"))), string.Join(" ", sent.Skip(6).Take(6).Select(v => v.ToString("0.###"))));
            }
            int n = 0;
            for (int f = 0; f < test.FaultTypeCount; f++)
                foreach (System.Data.DataRow row in test.DtblShot[f].Rows)
                {
                    var shot = (BaseTestPointElement)row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    // What the test set reports: the fault state's first record and the first with a binary input set.
                    var records = shot.TestInfo.ResultDataList.Where(r => r.FrameNumber == 1).ToList();
                    var trip = records.FirstOrDefault(r => r.TripMonitor != 0);
                    string tripped = trip == null ? "none" : (trip.TotalTime - records[0].TotalTime) / 10 + " ms";
                    Console.WriteLine("shot {0}: expected {1} measured {2} (test set: binary inputs after {3}) assessment {4}", ++n, shot.OutputNom, shot.OutputAct, tripped, shot.StateContent);
                }
            string report = Path.ChangeExtension(file, ".html");
            File.WriteAllText(report, test.GenerateHTML());
            Console.WriteLine("report {0} ({1} bytes)", report, new FileInfo(report).Length);

            test.DisposeThreads = true;
            AppLuncherController.Instance.Communication.DisconnectAll();
            Environment.Exit(ran ? 0 : 1);
            return 0;
        }

        static MediumController Create(string room, InitialControllerTypes type)
        {
            switch (room)
            {
                case "Distance": return new AMProDistanceController(null, new NewArgumentParameters(), type);
                case "Overcurrent": return new AMProOvercurrentController(null, new NewArgumentParameters(), type);
                case "DifferentialNormal": return new AMProDifferentialNormalController(null, new NewArgumentParameters(), type);
                case "DifferentialHarmonic": return new AMProDifferentialHarmonicController(null, new NewArgumentParameters(), type);
                case "VIStarting": return new AMProVIStartingController(null, new NewArgumentParameters(), type);
                case "Transducer": return new AMProTransducerController(null, new NewArgumentParameters(), type);
                case "Meter": return new DorvaVioMeterController(null, new NewArgumentParameters(), type);
                case "Synchronizer": return new DorvaVioSynchronizerController(null, new NewArgumentParameters(), type);
            }
            return null;
        }

        /// <summary>Puts the shot's values on the room's cursor and adds the cursor as a shot of fault type 0.</summary>
        static void AddShot(MediumController room, double[] v)
        {
            BaseTestPointElement cursor = room.MagneticCursor;
            switch (cursor)
            {
                case DistanceTestPointElement z: z.R.Value = v[0]; z.X.Value = v[1]; break;
                case OvercurrentTestPointElement i: i.Factor.Value = v[0]; break;
                case TransducerTestPointElement t: t.InputValue.Value = v[0]; room.UpdateTestByParameter(TransducerMeterChangedRefrences.TestValues); break;
                case MeterTestPointElement m: m.Current.Value = v[0]; m.Time.Value = v[1]; break;
                case SynchronizerTestPointElement s: s.System2.DF.Value = v[0]; s.System2.DV.Value = v[1]; break;
                case DifferentialHarmonicTestPointElement h: h.Position = new PointPair(v[1], v[0]); break;
                default: cursor.Position = new PointPair(v[0], v[1]); break; // differential (Ibias, Idiff), V/I starting (I, V)
            }
            room.AddShotTest(room.TestNear, cursor, 0);
        }

        /// <summary>Starts the test and waits until the test set has ended it.</summary>
        static bool Run(MediumController test)
        {
            test.StartTest();
            return WaitFor(() => test.IsTestRunning, 10) && WaitFor(() => !test.IsTestRunning, 120);
        }

        static bool WaitFor(Func<bool> condition, int seconds)
        {
            for (int i = 0; i < seconds * 10 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }
    }
}
