/*
 * Static extension helpers covering several separate jobs. They move table and display-setting
 * files to and from XML and folders, copy device nameplate and location values from a template,
 * and compute deviations and assessment times of test results. They also format dates in either
 * calendar, parse lenient numeric and boolean text while collecting warnings, build unique names
 * and IDs, fill images, highlight tree view matches, and compute the reference value a distance
 * test point or line is measured against. Most methods stand alone. CalcMeasurementAssessementTime
 * hands each contact check to CalcAssessementTimeStatus, and the XElement overloads of ParseDouble
 * and ParseBool pass the element's name and path to the string overloads. The value 1e+16, which
 * ParseDouble returns for infinity, is what CalculateDevBasedOnPoint treats as "no value".
 */
#region << USING >>
using System;
using System.IO;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;
using static QuareLia.Global.SWS;
using System.Linq;
using System.Xml.Linq;
using QuareLia.ComponentModel;
using ColorDrawing = System.Drawing.Color;
using System.Windows.Forms;
using System.Drawing;
using Draw = System.Drawing;
using System.Globalization;
using Ionic.Zip;
#endregion

namespace QuareLia
{
    public static partial class Utilities
    {
        /// <summary>
        /// Reads the table file at path + tableName and appends its XML as the text of a new child
        /// of xToSave. A missing file still yields a child, with empty content. The path is joined
        /// by plain concatenation, so path must already end with a separator.
        /// </summary>
        public static void GetGetXmlOfTable(this XElement xToSave, string path, string tableName)
        {
            string xTable = "";
            if (File.Exists(path + tableName))
            {
                // The loaded XML is turned into a string, so it is stored as escaped text inside
                // the new element, not as nested elements.
                xTable = XElement.Load(path + tableName).ToString();
            }
            else
            {
                xTable = "";
            }
            // The child is named after the file without its extension. "_Report" is appended when
            // the extension equals ShowHideTableInReportFileExtention, so a table "Grid" stored
            // with that extension becomes element "Grid_Report" and does not clash with the plain
            // "Grid". XName.Get throws if the resulting name is not a valid XML name.
            tableName = Path.GetFileNameWithoutExtension(tableName) + (Path.GetExtension(tableName) == Constants.ShowHideTableInReportFileExtention ? "_Report" : "");
            xToSave.Add(new XElement(XName.Get(tableName), xTable));
        }

        /// <summary>
        /// Puts one display-setting file into the autosave folder. Non-empty elementValue is
        /// written as the file's content. Otherwise the stored file under displaySettingsPath is
        /// copied over any existing autosave file. If neither exists, nothing changes. All folder
        /// arguments are concatenated directly with fileName, so they need trailing separators.
        /// </summary>
        public static void LoadXmlOfDisplaySetting(this string elementValue, string displaySettingsPath, string autoSaveFolder, string fileName, string fileExtention)
        {
            if (!string.IsNullOrEmpty(elementValue))
            {
                File.WriteAllText(autoSaveFolder + fileName + fileExtention, elementValue);
            }
            else
            {
                if (File.Exists(displaySettingsPath + fileName + fileExtention))
                {
                    File.Copy(displaySettingsPath + fileName + fileExtention, autoSaveFolder + fileName + fileExtention, true);
                }
            }
        }

        /// <summary>
        /// Parses deviceXML into a temporary _Device built with the same ForReport flag. It then
        /// copies eleven nameplate and location values (model, manufacturer, type, serial number,
        /// additional info, device address, protected object, substation and bay with their
        /// addresses) into DeviceData. Every other part of DeviceData is left as it was.
        /// </summary>
        public static void LoadDevice_Substation_Bay_OverloadDestinationSenitivity_FromTemplate(this _Device DeviceData, XElement deviceXML, bool ForReport)
        {
            _Device TempRio = new _Device(ForReport);
            TempRio.LoadXml(deviceXML);
            DeviceData.NamePlate.DeviceModelParameter.Data.ValueContent.Copy(TempRio.NamePlate.DeviceModelParameter.Data.ValueContent);
            DeviceData.NamePlate.ManufacturerParameter.Data.ValueContent.Copy(TempRio.NamePlate.ManufacturerParameter.Data.ValueContent);
            DeviceData.NamePlate.DeviceTypeParameter.Data.ValueContent.Copy(TempRio.NamePlate.DeviceTypeParameter.Data.ValueContent);
            DeviceData.Location.DeviceAddressParameter.Data.ValueContent.Copy(TempRio.Location.DeviceAddressParameter.Data.ValueContent);
            DeviceData.NamePlate.SerialNumberParameter.Data.ValueContent.Copy(TempRio.NamePlate.SerialNumberParameter.Data.ValueContent);
            DeviceData.Location.ProtectedObjectNameParameter.Data.ValueContent.Copy(TempRio.Location.ProtectedObjectNameParameter.Data.ValueContent);
            DeviceData.NamePlate.AdditionalInfo2Parameter.Data.ValueContent.Copy(TempRio.NamePlate.AdditionalInfo2Parameter.Data.ValueContent);
            DeviceData.Location.SubstationParameter.Data.ValueContent.Copy(TempRio.Location.SubstationParameter.Data.ValueContent);
            DeviceData.Location.SubstationAddressParameter.Data.ValueContent.Copy(TempRio.Location.SubstationAddressParameter.Data.ValueContent);
            DeviceData.Location.BayParameter.Data.ValueContent.Copy(TempRio.Location.BayParameter.Data.ValueContent);
            DeviceData.Location.BayAddressParameter.Data.ValueContent.Copy(TempRio.Location.BayAddressParameter.Data.ValueContent);
            // The temporary device is disposed only after every value has been copied out of it.
            TempRio.Dispose();
            TempRio = null;
        }

        /// <summary>
        /// Fills three deviation fields of a test point from its actual and nominal outputs. 1e+16
        /// is the value ParseDouble gives for "INF" and marks an output with no usable value here.
        /// If either output holds it, the fields are left unchanged.
        /// </summary>
        public static void CalculateDevBasedOnPoint(this BaseTestPointElement btpe)
        {
            // The relative deviation is skipped when the nominal counts as zero under
            // Mathematics.IsEqual with precision argument 3, which avoids dividing by zero.
            // Example: actual 10.2, nominal 10 gives Dev = 2 (percent).
            if (btpe.OutputActDouble != 1e+16 && btpe.OutputNomDouble != 1e+16 && !Mathematics.IsEqual(btpe.OutputNomDouble, 0.0, 3))
            {
                btpe.Dev.Value = (btpe.OutputActDouble - btpe.OutputNomDouble) / btpe.OutputNomDouble * 100.0;
            }

            if (btpe.OutputActDouble != 1e+16 && btpe.OutputNomDouble != 1e+16)
            {
                // Absolute deviation in output units, computed even when the nominal is zero.
                // Example: actual 10.2, nominal 10 gives 0.2.
                btpe.Dev_Sec.Value = btpe.OutputActDouble - btpe.OutputNomDouble;

                if (btpe is TransducerTestPointElement)
                {
                    TransducerTestPointElement transducerPoint = btpe as TransducerTestPointElement;
                    // FaultType doubles as the transducer function selector here, cast to
                    // TransducerFunctionTypes.
                    var function = transducerPoint.XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)transducerPoint.FaultType);
                    // The error is a percentage of the function's full output span. Example:
                    // actual 12.5, nominal 12, MinOutput 4, MaxOutput 20 gives 0.5 / 16 * 100 =
                    // 3.125.
                    transducerPoint.DeviceError.Value = (btpe.OutputActDouble - btpe.OutputNomDouble) / (function.Characteristic.MaxOutput - function.Characteristic.MinOutput) * 100.0;
                }
            }
        }

        /// <summary>
        /// Serialises the list as a "ReportImage" element with one "image" child per entry, each
        /// wrapping that image's GetXml(false). LoadXmlToReportImageList reads this same shape
        /// back.
        /// </summary>
        public static XElement GetXmlOfReportImageList(this List<ReportImages> ReportImage)
        {
            return new XElement(XName.Get("ReportImage"),
                   from image in ReportImage
                   select new XElement(XName.Get("image"), image.GetXml(false)));
        }

        /// <summary>
        /// Reverses GetXmlOfReportImageList. Each direct "image" child's first node is handed to
        /// ReportImages.LoadXml, and other children are ignored. The cast throws if that first node
        /// is not an element, such as text or a comment.
        /// </summary>
        public static List<ReportImages> LoadXmlToReportImageList(this XElement xElement)
        {
            List<ReportImages> ReportImage = new List<ReportImages>();
            foreach (XElement xImage in xElement.Elements("image").ToList())
            {
                ReportImages image = new ReportImages();
                image.LoadXml((XElement)xImage.FirstNode);
                ReportImage.Add(image);
            }
            return ReportImage;
        }

        /// <summary>
        /// Creates every roaming data, resource, template, config, display-setting, autosave, temp
        /// and relay folder the application expects. Directory.CreateDirectory also creates missing
        /// parent folders, so the order of these checks does not matter and a repeat call changes
        /// nothing.
        /// </summary>
        public static void ValidateApplicationFolders()
        {
            #region <<   Rooming - ElvotecData > Resources > ... >>
            if (!Directory.Exists(Constants.Path_Rooming_ElvotecData_Resources_Data))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_ElvotecData_Resources_Data);
            }
            if (!Directory.Exists(Constants.Path_Rooming_ElvotecData_Resources_Documents))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_ElvotecData_Resources_Documents);
            }
            if (!Directory.Exists(Constants.Path_Rooming_ElvotecData_Resources_Images))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_ElvotecData_Resources_Images);
            }
            if (!Directory.Exists(Constants.Path_Rooming_ElvotecData_Resources_Sounds))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_ElvotecData_Resources_Sounds);
            }
            if (!Directory.Exists(Constants.Path_Rooming_ElvotecData_RoomTemplates))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_ElvotecData_RoomTemplates);
            }
            if (!Directory.Exists(Constants.Path_Rooming_ElvotecData_Resources_Data_RelayFolder))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_ElvotecData_Resources_Data_RelayFolder);
            }
            #endregion

            #region <<   Rooming - Elvotec - ... >>
            if (!Directory.Exists(Constants.Path_Rooming_Elvotec_ConfigFiles))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_Elvotec_ConfigFiles);
            }
            if (!Directory.Exists(Constants.Path_Rooming_Elvotec_DisplaySettings_Layouts))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_Elvotec_DisplaySettings_Layouts);
            }
            if (!Directory.Exists(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_Elvotec_DisplaySettings_ActiveLayout);
            }
            if (!Directory.Exists(Constants.Path_Rooming_Elvotec_DisplaySettings_ShowHideTableColumns))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_Elvotec_DisplaySettings_ShowHideTableColumns);
            }
            if (!Directory.Exists(Constants.Path_Rooming_Elvotec_RoomAutoSave))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_Elvotec_RoomAutoSave);
            }
            if (!Directory.Exists(Constants.Path_Rooming_Elvotec_TempFolder))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_Elvotec_TempFolder);
            }
            if (!Directory.Exists(Constants.Path_Rooming_Elvotec_RelayFolder))
            {
                Directory.CreateDirectory(Constants.Path_Rooming_Elvotec_RelayFolder);
            }
            #endregion
        }

        /// <summary>
        /// Uses the application-wide date and language settings.
        /// </summary>
        public static string GetValidDateTimeString(this DateTime dateTime)
        {
            return GetValidDateTimeString(dateTime, Global.SWS.Settings.GeneralSettings.DateTimeSettings);
        }

        /// <summary>
        /// Formats a timestamp according to the settings. The Persian branch assembles the date
        /// from PersianCalendar parts. The other branch uses a single custom .NET format string.
        /// The pieces are joined with " - ": optional weekday, then date, then time with optional
        /// milliseconds.
        /// </summary>
        public static string GetValidDateTimeString(this DateTime dateTime, DateTimeAndLanguageSettings settings)
        {
            string dateTimeString = "";
            if (settings.IsPersianTime)
            {
                PersianCalendar persian = new PersianCalendar();
                // The time text is formatted the same way in both branches: 24-hour clock, with
                // ".fff" added only when milliseconds are shown.
                string timeString = dateTime.ToString("HH:mm:ss" + (settings.ShowMiliSeconds ? ".fff" : "")) ?? "";
                string dateString = "";
                if (settings.ShowMonthName)
                {
                    // With month names the order is day, month name, four-digit year. Example:
                    // Persian day 5 of month 1 gives "05/<name of month 1>/" followed by the year.
                    dateString = string.Format("{0:00}/{1}/{2:0000}",
                                                persian.GetDayOfMonth(dateTime),
                                                dateTime.GetMonthPersianName(),
                                                persian.GetYear(dateTime));
                }
                else
                {
                    // Without month names the order is year, month, day, all zero-padded. Month 3,
                    // day 7 gives "yyyy/03/07".
                    dateString = string.Format("{0:0000}/{1}/{2:00}",
                                                persian.GetYear(dateTime),
                                                persian.GetMonth(dateTime).ToString("00"),
                                                persian.GetDayOfMonth(dateTime));
                }
                // The Persian weekday name goes in front only when ShowDayOfWeek is set.
                dateTimeString = (settings.ShowDayOfWeek ? dateTime.DayOfWeekPersianName() + " - " : "") + dateString + " - " + timeString;
            }
            else
            {
                // In a .NET custom format, "/" and ":" are the current culture's date and time
                // separators, so this branch's separators can differ from the fixed "/" used in
                // the Persian branch.
                dateTimeString = dateTime.ToString((settings.ShowDayOfWeek ? "dddd - " : "")
                            + "yyyy/" + (settings.ShowMonthName ? "MMMMMM" : "MM") + "/dd - HH:mm:ss" + (settings.ShowMiliSeconds ? ".fff" : ""));
            }
            return dateTimeString;
        }

        /// <summary>
        /// Maps the weekday to its Persian name, with the week starting on Saturday. Only a
        /// DayOfWeek value outside the seven defined members reaches the empty-string return.
        /// </summary>
        public static string DayOfWeekPersianName(this DateTime date)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Saturday: return "شنبه";
                case DayOfWeek.Sunday: return "يکشنبه";
                case DayOfWeek.Monday: return "دوشنبه";
                case DayOfWeek.Tuesday: return "سه\u200F شنبه";
                case DayOfWeek.Wednesday: return "چهارشنبه";
                case DayOfWeek.Thursday: return "پنجشنبه";
                case DayOfWeek.Friday: return "جمعه";
            }
            return "";
        }

        /// <summary>
        /// Converts the date to Persian calendar month 1–12 and returns that month's Persian name.
        /// Any month number outside the twelve cases returns an empty string.
        /// </summary>
        public static string GetMonthPersianName(this DateTime date)
        {
            switch (new PersianCalendar().GetMonth(date))
            {
                case 01: return "فروردين";
                case 02: return "ارديبهشت";
                case 03: return "خرداد";
                case 04: return "تير\u200F";
                case 05: return "مرداد";
                case 06: return "شهريور";
                case 07: return "مهر";
                case 08: return "آبان";
                case 09: return "آذر";
                case 10: return "دی";
                case 11: return "بهمن";
                case 12: return "اسفند";
            }
            return "";
        }

        /// <summary>
        /// Finds the time at which an assessment condition is first met in the recorded frames, or
        /// returns -1. Names starting with "S" select a state frame. Names starting with "C" check
        /// one binary contact. Names starting with Constants.Logic combine the trigger's conditions
        /// on up to eight contacts. Only frames whose TotalTime lies within [startTime, stopTime]
        /// are scanned for the contact and logic cases.
        /// </summary>
        public static double CalcMeasurementAssessementTime(List<TestResultData> resultList, double startTime, string name, double stopTime, Trigger triggerSetting)
        {
            double time = -1;
            if (name.StartsWith("S"))
            {
                // The number before the first ':' with its 'S' removed, minus one, is the frame
                // number: "S3:..." looks up frame 2. Replace removes every 'S' in that segment.
                // int.Parse throws if what is left is not an integer.
                int startStateIndex = int.Parse(name.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0].Replace("S", "")) - 1;
                TestResultData frame = resultList.Find(r => r.FrameNumber == startStateIndex);
                // The state case ignores the start/stop window and returns -1 when no frame has
                // that number.
                time = frame != null ? frame.TotalTime : -1;
            }
            else if (name.StartsWith("C") || name.StartsWith(Constants.Logic))
            {
                bool LogicTest = name.StartsWith(Constants.Logic);
                // "C2:0->1" gives contact index 1. The whole name is later passed as the condition
                // text, which CalcAssessementTimeStatus matches by substring. For logic names, the
                // index is set by the inner loop instead.
                int contactIndex = LogicTest ? -1 : int.Parse(name.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries)[0].Replace("C", "")) - 1;
                // When at least two frames exist and the first two both have TotalTime 0, scanning
                // starts at index 1, so the first of those zero-time frames never counts as a
                // step.
                int start = resultList.Count >= 2 && resultList[0].TotalTime == resultList[1].TotalTime && resultList[0].TotalTime == 0 ? 1 : 0;
                for (int i = start; i < resultList.Count; i++)
                {
                    if (resultList[i].TotalTime >= startTime && resultList[i].TotalTime <= stopTime)
                    {
                        if (!LogicTest)
                        {
                            // Requiring i >= start + 1 guarantees a previous frame for transition
                            // checks. For "C" names it also applies to level conditions, so the
                            // first scanned frame never matches.
                            if (i >= start + 1 && Utilities.CalcAssessementTimeStatus(resultList, i, contactIndex, name, startTime, stopTime))
                            {
                                return resultList[i].TotalTime;
                            }
                        }
                        else
                        {
                            // And starts from true and Or from false, so each enabled contact
                            // narrows or widens the result. Example with And and contacts 0 and 2
                            // in use: result = true & check0 & check2. If no contact is in use,
                            // And stays true and the first frame in the window is returned, while
                            // Or returns nothing.
                            bool bCheck = triggerSetting.Logic == Trigger.TriggerLogics.And ? true : false;
                            for (contactIndex = 0; contactIndex < 8; contactIndex++)
                            {
                                // A contact takes part only when its condition is not _X and its
                                // target is not Not_Used.
                                if (triggerSetting.Conditions[contactIndex] != Trigger.TriggerConditions._X && triggerSetting.Names[contactIndex] != BinaryInputContactTargets.Not_Used)
                                {
                                    bool A1isn0checkCondition = triggerSetting.Conditions[contactIndex] == Trigger.TriggerConditions._01 || triggerSetting.Conditions[contactIndex] == Trigger.TriggerConditions._10;
                                    bool A1HappenInFirst = i >= start + 1;
                                    // Transition conditions (_01, _10) read the previous frame, so
                                    // they are evaluated only from the second scanned frame on.
                                    // Level conditions are evaluated from the first.
                                    if (!A1isn0checkCondition || A1HappenInFirst)
                                    {
                                        // The condition's description text is what
                                        // CalcAssessementTimeStatus matches, so it must be "0",
                                        // "1" or contain one of the arrow forms that method
                                        // recognises.
                                        var conditionDescription = triggerSetting.Conditions[contactIndex].GetDescription();
                                        if (triggerSetting.Logic == Trigger.TriggerLogics.And)
                                        {
                                            bCheck &= Utilities.CalcAssessementTimeStatus(resultList, i, contactIndex, conditionDescription, startTime, stopTime);
                                        }
                                        else
                                        {
                                            bCheck |= Utilities.CalcAssessementTimeStatus(resultList, i, contactIndex, conditionDescription, startTime, stopTime);
                                        }
                                    }
                                }
                            }
                            if (bCheck)
                            {
                                return resultList[i].TotalTime;
                            }
                        }
                    }
                }
            }
            return time;
        }

        /// <summary>
        /// Tests bit contactIndex of the frame's TripMonitor mask. Example: TripMonitor 0b0101 with
        /// contactIndex 2 has the bit set, so "1" is true and "0" false. Any other condition text
        /// is treated as a transition between step - 1 and step, so step must be at least 1 in that
        /// case. Text that matches no known form returns false.
        /// </summary>
        public static bool CalcAssessementTimeStatus(List<TestResultData> resultList, int step, int contactIndex, string condition, double startTime, double stopTime)
        {
            if (condition == "0")
            {
                if ((resultList[step].TripMonitor & (1 << contactIndex)) == 0)
                {
                    return true;
                }
            }
            else if (condition == "1")
            {
                if ((resultList[step].TripMonitor & (1 << contactIndex)) != 0)
                {
                    return true;
                }
            }
            else
            {
                // Rising edge: the bit is clear in the previous frame and set in this one. The
                // falling edge below is the reverse.
                bool CheckOr01 =
                    ((resultList[step - 1].TripMonitor & (1 << contactIndex)) == 0) &&
                    ((resultList[step].TripMonitor & (1 << contactIndex)) != 0);

                bool CheckOr10 =
                    ((resultList[step - 1].TripMonitor & (1 << contactIndex)) != 0) &&
                    ((resultList[step].TripMonitor & (1 << contactIndex)) == 0);

                // Substring checks let both short ("0>1") and arrow ("0->1") forms match,
                // including when they are embedded in a longer name such as "C1:0->1".
                if ((condition.Contains("0>1") || condition.Contains("0->1")) && CheckOr01)
                {
                    return true;
                }
                if ((condition.Contains("1>0") || condition.Contains("1->0")) && CheckOr10)
                {
                    return true;
                }

                // Text naming both edges matches either a rising or a falling change.
                if (condition.Contains("1->0, 0->1") && (CheckOr01 || CheckOr10))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scales the colour by Constants.ReadOnlyBrightnessFactor using AdjustBrightness.
        /// </summary>
        public static ColorDrawing GetReadOnlyColor(this ColorDrawing color)
        {
            return AdjustBrightness(color, Constants.ReadOnlyBrightnessFactor);
        }

        /// <summary>
        /// Multiplies R, G and B by the factor, caps each at 255, truncates to int and keeps alpha.
        /// Example: (200, 100, 50) with factor 1.5 gives (255, 150, 75). A negative factor gives
        /// negative channels, which FromArgb rejects with an ArgumentException.
        /// </summary>
        public static ColorDrawing AdjustBrightness(this ColorDrawing color, double brightnessFactor)
        {
            double R = color.R * brightnessFactor > 255 ? 255 : (color.R) * (brightnessFactor);
            double G = color.G * brightnessFactor > 255 ? 255 : (color.G) * (brightnessFactor);
            double B = color.B * brightnessFactor > 255 ? 255 : (color.B) * (brightnessFactor);
            return ColorDrawing.FromArgb(color.A, (int)R, (int)G, (int)B);
        }

        /// <summary>
        /// Parses loose numeric text. Quotes and '+' are trimmed, '/' is read as the decimal point,
        /// and ',' is dropped as a thousands separator. "INF" and "∞" map to ±1e+16. The boolean
        /// and enable words map to 1 or 0, as does empty text. Example: "1,234/5" parses as 1234.5,
        /// whatever the current culture.
        /// </summary>
        public static double ParseDouble(this string s, string variableName, string tagName, string path, List<ErrorWarning> errorWarnings)
        {
            // Any exception from the steps below, including a null s, ends in the catch and gives
            // 0.
            try
            {
                // Only quotes and '+' are trimmed, not spaces. "-∞" becomes "-INF", and " 5" still
                // reaches double.Parse with its leading space.
                s = s.Trim(new char[] { '"', '+' }).Replace("∞", "INF").Replace("/", ".").Replace(",", "");
                if (s.ToUpper() == "INF")
                {
                    return 1e+16;
                }
                else if (s.ToUpper() == "-INF")
                {
                    return -1e+16;
                }
                else if (s.ToLower() == "false")
                {
                    return 0.0;
                }
                else if (s.ToLower() == "true")
                {
                    return 1.0;
                }
                else if (s.ToLower() == "disable")
                {
                    return 0.0;
                }
                else if (s.ToLower() == "enable")
                {
                    return 1.0;
                }
                else if (s.ToLower() == "disabled")
                {
                    return 0.0;
                }
                else if (s.ToLower() == "inactive")
                {
                    return 0.0;
                }
                else if (s.ToLower() == "active")
                {
                    return 1.0;
                }
                else if (s.ToLower() == "enabled")
                {
                    return 1.0;
                }
                else if (s.ToLower() == "non")
                {
                    return 0.0;
                }
                else if (s.ToLower() == "no")
                {
                    return 0.0;
                }
                else if (s.ToLower() == "")
                {
                    // Text made only of quotes and plus signs ends up empty here and returns 0
                    // with no warning. Whitespace-only text fails in double.Parse and returns 0
                    // with a warning.
                    return 0.0;
                }
                else
                {
                    // With the invariant culture and the default number styles, exponents such as
                    // "1e3" are accepted as well as plain decimals.
                    return double.Parse(s, CultureInfo.InvariantCulture);
                }
            }
            catch
            {
                // A warning is recorded only when all four context arguments are non-null. With
                // any of them null, bad input silently becomes 0.
                if (tagName != null && variableName != null && path != null && errorWarnings != null)
                {
                    errorWarnings.Add(new ErrorWarning("Invalid double/int value", tagName, variableName, path, ErrorWarningTypes.Warning));
                }
            }
            return 0.0;
        }

        public static double ParseDouble(this XElement element, string tagName, List<ErrorWarning> errorWarnings)
        {

            // The element's local name becomes the variable name, and its GetPath("/", false)
            // result is the location reported in any warning.
            return ParseDouble(element.Value, element.Name.LocalName, tagName, element.GetPath("/", false), errorWarnings);
        }

        /// <summary>
        /// bool.TryParse accepts "true" and "false" in any case, with surrounding whitespace.
        /// Anything else records a warning (when all context arguments are given) and then falls
        /// back to a number: "1" gives true with a warning, "0" or "-2" gives false. Unlike
        /// ParseDouble, this fallback parses with the current culture.
        /// </summary>
        public static bool ParseBool(this string s, string variableName, string tagName, string path, List<ErrorWarning> errorWarnings)
        {
            bool outValue = false;
            if (bool.TryParse(s, out outValue))
            {
                return outValue;
            }
            else
            {
                if (tagName != null && variableName != null && path != null && errorWarnings != null)
                {
                    errorWarnings.Add(new ErrorWarning("Invalid bool value", tagName, variableName, path, ErrorWarningTypes.Warning));
                }
                double d = 0.0;
                return (double.TryParse(s, out d)) ? d > 0.0 : false;
            }
        }

        public static bool ParseBool(this XElement element, string tagName, List<ErrorWarning> errorWarnings)
        {
            // Passes the element's local name and GetPath("/", false) as context for any warning.
            return ParseBool(element.Value, element.Name.LocalName, tagName, element.GetPath("/", false), errorWarnings);
        }

        /// <summary>
        /// Parses with the current culture and throws on null, non-numeric or out-of-range text.
        /// </summary>
        public static int ToInt(this string value)
        {
            return int.Parse(value);
        }

        /// <summary>
        /// Decodes text written by StringtoASCII. If the value starts with a digit, it is split on
        /// single spaces, and each integer token becomes the character with that code while other
        /// tokens are appended unchanged. Example: "72 105" gives "Hi". A value not starting with a
        /// digit is returned as is, and an empty value gives "".
        /// </summary>
        public static string AsciiToString(this XElement element)
        {
            string res = "";
            if (!string.IsNullOrEmpty(element.Value))
            {
                if (Char.IsDigit(element.Value[0]))
                {
                    string[] result = element.Value.Split(' ');
                    for (int i = 0; i < result.Count(); i++)
                    {
                        int code;
                        if (Int32.TryParse(result[i], out code))
                        {
                            res = res + (char)(code);
                        }
                        else
                        {
                            res = res + result[i];
                        }
                    }
                }
                else
                {
                    res = element.Value;
                }
            }
            return res;

        }

        /// <summary>
        /// Writes each UTF-16 code unit of value as a decimal number, separated by single spaces.
        /// Example: "Hi" gives "72 105". Characters outside ASCII produce larger codes, and an
        /// empty string gives "".
        /// </summary>
        public static string StringtoASCII(this string value)
        {
            string res = "";
            for (int i = 0; i < value.Length; i++)
            {
                res = res + (((int)value[i])).ToString() + " ";
            }
            return res.Trim();
        }

        /// <summary>
        /// Returns a file name not yet used in the directory, creating the directory if needed.
        /// Example: for "report.xml", when "report.xml" and "report (1).xml" exist, the result is
        /// "report (2).xml". With SearchOption.AllDirectories, a same-named file in any subfolder
        /// also counts as taken.
        /// </summary>
        public static string GetValidFileNameInDirectory(this DirectoryInfo di, string name, SearchOption option = SearchOption.TopDirectoryOnly)
        {
            if (!Directory.Exists(di.FullName))
            {
                Directory.CreateDirectory(di.FullName);
            }
            string BaseName = Path.GetFileNameWithoutExtension(name);
            string NewName = BaseName;
            string extention = Path.GetExtension(name);
            // The file list is read once and only files with the same extension are considered, so
            // files created after this call are not seen.
            List<FileInfo> files = di.GetFiles("*" + extention, option).ToList();
            int i = 1;
            while (files.Exists(f => f.Name == NewName + extention))
            {
                NewName = string.Format("{0} ({1})", BaseName, i);
                i++;
            }
            return NewName + extention;
        }

        /// <summary>
        /// Appends 2, 3, … directly to the name until it is not in the list. Example: with "Zone"
        /// and "Zone2" taken, the result is "Zone3". A free name is returned unchanged, and list
        /// matching is case-sensitive.
        /// </summary>
        public static string GetValidName(string name, List<string> names)
        {
            string result = name;
            int i = 2;
            while (names.Contains(result))
            {
                result = name + i.ToString();
                i++;
            }
            return result;
        }

        /// <summary>
        /// Numbering starts at 1 and runs until the ID is not in the list. When addNumberAnyWay is
        /// set, a number is added even if the bare ID is free: "ID" gives "ID1".
        /// </summary>
        public static string GetValidID(string id, List<string> ids, bool addNumberAnyWay)
        {
            string result = id;
            if (addNumberAnyWay || ids.Contains(result))
            {
                int i = 1;
                do
                {
                    result = id + i.ToString();
                    i++;
                } while (ids.Contains(result));
            }
            return result;
        }

        /// <summary>
        /// Returns the number, not the name. Example: baseName "Test" with "Test1" and "Test2"
        /// taken gives 3. With the default baseIndex the bare baseName is never checked.
        /// </summary>
        public static int GetValidIndex(string baseName, List<string> names, int baseIndex = 1)
        {
            int counter = baseIndex;
            string result = baseName + counter.ToString();
            while (names.Contains(result))
            {
                counter++;
                result = baseName + counter.ToString();
            }
            return counter;
        }

        public static double GetValidAngle(double angle)
        {
            // C# % keeps the sign of the dividend, so 360 is added before the second modulo to map
            // into [0, 360). Example: -30 → (-30 + 360) % 360 = 330, and 725 → (5 + 360) % 360 =
            // 5.
            return (angle % 360 + 360) % 360;
        }

        /// <summary>
        /// Paints the image in place as a div × div grid of tiles. Tile (column i, row j) takes
        /// colour index (j * div + i) % colors.Length, so div 2 with two colours gives column
        /// stripes. Tile sizes use integer division, so with width 100 and div 3 the tiles are 33
        /// px wide and the rightmost pixel column stays unpainted.
        /// </summary>
        public static Image FillImage(this Image img, int div, params ColorDrawing[] colors)
        {
            if (img == null)
            {
                throw new ArgumentNullException();
            }
            if (div < 1)
            {
                throw new ArgumentOutOfRangeException();
            }
            if (colors == null)
            {
                throw new ArgumentNullException();
            }
            if (colors.Length < 1)
            {
                throw new ArgumentException();
            }
            int tileWidth = img.Width / div;
            int tileHeight = img.Height / div;
            List<SolidBrush> brushes = new List<SolidBrush>();
            foreach (ColorDrawing col in colors)
            {
                brushes.Add(new SolidBrush(col));
            }
            using (Graphics gr = Graphics.FromImage(img))
            {
                for (int i = 0; i < div; i++)
                {
                    for (int j = 0; j < div; j++)
                    {
                        gr.FillRectangle(brushes[(j * div + i) % colors.Length], new Draw.Rectangle(i * tileWidth, j * tileHeight, tileWidth, tileHeight));
                    }
                }
                return img;
            }
        }

        /// <summary>
        /// Fills the whole image with one colour in place and returns the same instance.
        /// </summary>
        public static Image FillImage(this Image img, ColorDrawing solidColor)
        {
            using (Graphics gr = Graphics.FromImage(img))
            {
                using (SolidBrush brush = new SolidBrush(solidColor))
                {
                    gr.FillRectangle(brush, 0, 0, img.Width, img.Height);
                }
            }
            return img;
        }

        /// <summary>
        /// Applies SearchinTreeview to every root node and its whole subtree, resetting each node's
        /// colour and highlighting matches.
        /// </summary>
        public static void Search(this TreeView treeView, string key, bool changeColorOfSelected = false)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                SearchinTreeview(nodes[i], key, changeColorOfSelected);
            }
        }

        public static void SearchinTreeview(this TreeNode treeNode, string key, bool changeColorOfSelected)
        {
            // Children are processed first, so every node in the subtree gets a colour, not only
            // the matching ones.
            foreach (TreeNode node in treeNode.Nodes)
            {
                SearchinTreeview(node, key, changeColorOfSelected);
            }
            // The node's full path is lower-cased with "/" removed, but the key is not, so a key
            // with upper-case letters finds nothing. An empty key highlights nothing and only
            // resets colours.
            if (treeNode.FullPath.Replace("/", "").ToLower().Contains(key) && !string.IsNullOrEmpty(key))
            {
                treeNode.EnsureVisible();
                treeNode.BackColor = ColorDrawing.Yellow;
            }
            else
            {
                // When changeColorOfSelected is set, checked nodes that don't match are marked
                // pale green instead of white.
                if (changeColorOfSelected && treeNode.Checked)
                {
                    treeNode.BackColor = ColorDrawing.PaleGreen;
                }
                else
                {
                    treeNode.BackColor = ColorDrawing.White;
                }
            }
        }

        public static void FilterByUnit(this TreeView treeView, string key)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                FilterInTreeviewByUnit(nodes[i], key);
            }
        }

        /// <summary>
        /// Highlights parameter nodes whose unit equals the key exactly and resets all other nodes
        /// to white. With a non-empty key, every visited node must carry a Block in its Tag,
        /// otherwise b is null and reading BlockType throws. With an empty key, the Tag is not
        /// read.
        /// </summary>
        public static void FilterInTreeviewByUnit(this TreeNode treeNode, string key)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                FilterInTreeviewByUnit(node, key);
            }
            if (!string.IsNullOrEmpty(key))
            {
                Block b = treeNode.Tag as Block;
                if (b.BlockType == BlockTypes.Parameter && (b as ParameterBlock).Data.ValueContent.Unit == key)
                {
                    treeNode.EnsureVisible();
                    treeNode.BackColor = ColorDrawing.Yellow;
                    return;
                }
            }
            treeNode.BackColor = ColorDrawing.White;
        }

        /// <summary>
        /// Copies only when the source exists, silently doing nothing otherwise, and overwrites any
        /// existing destination.
        /// </summary>
        public static void CopyFileFromTo(this string sourceFileName, string destFileName)
        {
            if (File.Exists(sourceFileName))
            {
                File.Copy(sourceFileName, destFileName, true);
            }
        }

        public static void SetState(this ToolStripProgressBar pBar, int state)
        {
            // Sends message 1040 to the bar's native window with state as the wParam. Reading
            // Handle creates the native control if it doesn't exist yet.
            SendMessage(pBar.ProgressBar.Handle, 1040, (IntPtr)state, IntPtr.Zero);
        }

        /// <summary>
        /// Computes the reference length a distance test point's impedance is taken relative to.
        /// The position of Of in OfList[FaultType] decides the result: 0 → line length; 1 → the
        /// largest impedance over all enabled zones at the point's angle Phi; 2 or more → the
        /// impedance of the enabled zone whose label text equals Of.
        /// </summary>
        public static double CalcOfValue(this DistanceTestPointElement dtpe)
        {
            double ofValue = 0;
            _Distance dis = dtpe.XRioData.XRio.Rio.Distance;
            int index = dis.OfList[dtpe.FaultType].IndexOf(dtpe.Of);
            // An Of value not in the list is replaced with the first entry, and the line length is
            // used.
            if (index == -1)
            {
                index = 0;
                dtpe.Of = dis.OfList[dtpe.FaultType][index];
                bool wasRelative = dtpe.ZRelative;
                // OfValue is assigned while ZRelative is false, and the previous ZRelative is then
                // restored.
                dtpe.ZRelative = false;
                ofValue = dtpe.OfValue = dis.ProtectedObject.LineLength;
                dtpe.ZRelative = wasRelative;
            }
            else if (index == 0)
            {
                ofValue = dis.ProtectedObject.LineLength;
            }
            else if (index == 1)
            {
                for (int i = 0; i < dis.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
                {
                    // Example: enabled zones reaching 2.1, 4.8 and 3.0 at angle Phi give 4.8. With
                    // no enabled zones the result stays 0.
                    ofValue = Math.Max(ofValue, dis.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].CalculateZ(dtpe.Phi.Value));
                }
            }
            else
            {
                int i;
                // Stops at the first enabled zone whose label text equals Of. The index then
                // selects that zone's impedance at Phi.
                for (i = 0; i < dis.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
                {
                    if (dis.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Label.ToString() == dtpe.Of)
                    {
                        break;
                    }
                }
                ofValue = dis.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].CalculateZ(dtpe.Phi.Value);
            }
            return ofValue;
        }

        public static double CalcOfValue(this TransducerTestPointElement dtpe)
        {
            // Transducer, synchronizer and V/I starting points always use a fixed reference of 1.
            return 1;
        }

        public static double CalcOfValue(this SynchronizerTestPointElement dtpe)
        {
            return 1;
        }

        public static double CalcOfValue(this VIStartingTestPointElement dtpe)
        {
            return 1;
        }

        /// <summary>
        /// Same selection as the test point version, but using the line's Angle and LengthRelative.
        /// A FaultType of -1 returns 0 without reading or changing Of.
        /// </summary>
        public static double CalcOfValue(this DistanceTestLineElement dtle)
        {
            double ofValue = 0;
            if (dtle.FaultType != -1)
            {
                _Distance dis = dtle.XRioData.XRio.Rio.Distance;
                int index = dis.OfList[dtle.FaultType].IndexOf(dtle.Of);
                if (index == -1)
                {
                    index = 0;
                    dtle.Of = dis.OfList[dtle.FaultType][index];
                    bool wasRelative = dtle.LengthRelative;
                    // OfValue is assigned while LengthRelative is false, and the previous
                    // LengthRelative is restored afterwards.
                    dtle.LengthRelative = false;
                    ofValue = dtle.OfValue = dis.ProtectedObject.LineLength;
                    dtle.LengthRelative = wasRelative;
                }
                else if (index == 0)
                {
                    ofValue = dis.ProtectedObject.LineLength;
                }
                else if (index == 1)
                {
                    for (int i = 0; i < dis.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
                    {
                        ofValue = Math.Max(ofValue, dis.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].CalculateZ(dtle.Angle.Value));
                    }
                }
                else
                {
                    int i;
                    for (i = 0; i < dis.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
                    {
                        if (dis.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Label.ToString() == dtle.Of)
                        {
                            break;
                        }
                    }
                    ofValue = dis.ProtectionDevice.Zones[i, CollectionIndexerOption.OnlyEnabledItems].CalculateZ(dtle.Angle.Value);
                }
            }
            return ofValue;
        }

        public static double CalcOfValue(this VIStartingTestLineElement dtle)
        {
            // V/I starting test lines always use a fixed reference of 1.
            return 1;
        }
    }
}
