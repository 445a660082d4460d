using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using MySystem.CodeDom.Compiler;
using Microsoft.VisualBasic;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Global;
using ZedGraph;
namespace QuareLia
{
    public static partial class Utilities
    {
				/// <summary>
				/// Saves the whole settings object as a zip package at SWS_FilePath, overwriting
				/// the file there.
				/// </summary>
				public static void Save(this SWS sws) { Save_Zip(sws, sws.SWS_FilePath); }
				/// <summary>
				/// Loads the full report settings package first, then takes only the sub-package
				/// for the given type, so one package file can hold several report setting types.
				/// </summary>
				public static void LoadFromPackage(this ReportSettings reportSettings, ReportAndSettingTypes Type, string packagePath) 
				{ 
					ReportSettingsPackage rp = new ReportSettingsPackage();
					Load_Zip(rp, packagePath);
					reportSettings.LoadXml(rp.GetSubPackage(Type).GetXml(false));
				}
        /// <summary>
        /// Reads the existing package before writing it back, so sub-packages of other report types
        /// already in the file are kept and only this one is replaced.
        /// </summary>
        public static void SaveToPackage(this ReportSettings reportSettings, string packagePath) 
				{
					ReportSettingsPackage rp = new ReportSettingsPackage();
					Load_Zip(rp, packagePath);
					rp.SetSubPackage(reportSettings);
					Save_Zip(rp, packagePath);
				}
				/// <summary>
				/// On first run no settings file exists, so the defaults are written to disk;
				/// otherwise the saved settings are loaded. Directories are created in both cases,
				/// after the settings are known.
				/// </summary>
				public static void InitialConfigFileAndCreateDirectories(this SWS sws){ if (!File.Exists(sws.SWS_FilePath)) { sws.Save(); } else { sws.Load(); } sws.CreateDirectories();}
				public static void Load(this SWS sws) { Load_Zip(sws, sws.SWS_FilePath); }
				public static void CreateDirectories(this SWS sws)
				{
					sws.GeneralDirectoryData.CreateDirectories();
					// An empty or whitespace history directory falls back to a folder under the
					// user's documents, and the fallback is stored back into the settings.
					if (String.IsNullOrWhiteSpace(sws.GeneralSettings.HistoryDirectory)) { sws.GeneralSettings.HistoryDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/Elvotec/History/"; }
					Directory.CreateDirectory(sws.GeneralSettings.HistoryDirectory);
				}
        /// <summary>
        /// Font to and from text goes through the registered type converter, so the string format
        /// is whatever that converter produces and accepts.
        /// </summary>
        public static string GetString(this System.Drawing.Font font) { return TypeDescriptor.GetConverter(typeof(System.Drawing.Font)).ConvertToString(font); }
        /// <summary>
        /// The font instance is ignored; it only lets this be called as an extension method.
        /// </summary>
        public static System.Drawing.Font Parse(this System.Drawing.Font font, string str) { return (System.Drawing.Font)TypeDescriptor.GetConverter(typeof(System.Drawing.Font)).ConvertFromString(str); }
        public static string GetWin32ColorString(this Color color){ return ""; }
        public static Color ParseFromWin32ColorString(this Color color, string str){ return default(Color); }
        /// <summary>
        /// Builds the key path as the block's full path, the separator, then the key, e.g.
        /// "Parent.Child" and "Gain" give "Parent.Child.Gain".
        /// </summary>
        public static string GetFullPath(this string key, QuareLia.Rio.ObjectModel.Block block, string seperator = ".") { return block.GetFullPath(seperator) + seperator + key; }

				/// <summary>
				/// Point Pairs Optimizer
				/// </summary>
				/// <param name="pp">List of points</param>
				/// <remarks>Idea is:
				/// Optimize the input list by removing points that lay on a straight line
				/// <br><para>calculation for each point starts from the second point, because the first point is always acceptible</para></br>
				/// <br><para>check if the current point lays on a straight line, which calculates using the prewiousely added point (point before the current) and the point in programm stack (point after the current, witch may be discarded)</para></br>
				/// <br><para>if the current lays on the straight line, than discard the next point from the stack and get the next one;</para></br>
				/// <br><para>Otherwise add the current point in to the optimized stack and make the discarded point as a current</para></br>
				/// </remarks>
				public static void OptimizeLinePoints(this PointPairList pointPairs)
				{
					// The bound is re-read on every pass because points are removed inside the
					// loop. Lists with fewer than three points are left unchanged.
					for (int i = 0; i < pointPairs.Count - 2; i++)
					{
						// The middle point is dropped when its Y matches the straight line through
						// its two neighbours to within precision 5. After removal i is stepped
						// back so the same left point is tested again against the new next point.
						// For (0,0),(1,1),(2,2),(3,5) the point (1,1) is dropped, then (2,2) is
						// kept.
						if (Mathematics.IsEqual(Mathematics.Interpolation(pointPairs[i].X, pointPairs[i + 2].X, pointPairs[i].Y, pointPairs[i + 2].Y, pointPairs[i + 1].X), pointPairs[i + 1].Y, 5)) { pointPairs.RemoveAt(i + 1); i--; }
					}
				}
        private static CodeDomProvider codeProvider = new VBCodeProvider();
        private static List<string> NotIDisposable = new List<string>() { "enum", "int", "int32", "bool", "boolean", "double", "string", "null" };
		}
}
