/*
 * Holds static helpers. GetErrorMessage turns a numeric code into a reconnect message.
 * CheckHistorySizeLimits prunes the history folder by age and by total size. A set of reflection
 * helpers finds an object's properties and then collects, links, reports on, disposes or nulls
 * their values. GetValue looks up rows or list items by position or by key. The rest reads and
 * writes password-protected zip archives of XML through Ionic.Zip. Most zip helpers write or
 * extract into a randomly named folder under the rooming temp folder, work on the files there,
 * then delete that folder. Every archive password is FileEncriptionKey followed by UserPassword,
 * except in Save_Zip_Directory, which uses FileEncriptionKey alone.
 */
namespace QuareLia
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using Interfaces;
    using QuareLia.Arithmetic;
    using QuareLia.ComponentModel;


    public static partial class Utilities
    {
        /// <summary>
        /// Returns the message for a known code, with defaultError spliced in when it is non-empty.
        /// For example, 156777 with "x" gives "{Start Sync, x}" inside the text, and with "" gives
        /// "{Start Sync}". The message for 156779 differs from the one for 156781 only in the
        /// trailing code.
        /// </summary>
        public static string GetErrorMessage(int errorCode, string defaultError = "")
        {
            switch (errorCode)
            {
                case 156777:
                    return "Reconnecting after get recived packet {Start Sync" + (!string.IsNullOrEmpty(defaultError) ? ", " + defaultError : "") + "} from AMT. (AMPRO, Error: 156777)";
                case 156778:
                    return "Reconnecting after get recived packet {Send Sync" + (!string.IsNullOrEmpty(defaultError) ? ", " + defaultError : "") + "} from AMT. (AMPRO, Error: 156778)";
                case 156779:
                    return "Reconnecting after get recived packet {ClearErrorCommand" + (!string.IsNullOrEmpty(defaultError) ? ", " + defaultError : "") + "} from AMT. (AMPRO, Error: 156779)";
                case 156780:
                    // These codes have no fixed packet label, so the braces appear only when
                    // defaultError is non-empty; otherwise the text names no packet at all.
                    return "Reconnecting after get recived packet " + (!string.IsNullOrEmpty(defaultError) ? "{" + defaultError + "} " : "") + "from AMT. (AMPRO, Error: 156780)";
                case 156781:
                    return "Reconnecting after get recived packet {ClearErrorCommand" + (!string.IsNullOrEmpty(defaultError) ? ", " + defaultError : "") + "} from AMT. (AMPRO, Error: 156781)";
                case 156782:
                    return "Reconnecting after get recived packet {WriteIpConfig" + (!string.IsNullOrEmpty(defaultError) ? ", " + defaultError : "") + "} from AMT. (AMPRO, Error: 156782)";
                case 156783:
                    return "Reconnecting after get recived packet " + (!string.IsNullOrEmpty(defaultError) ? "{" + defaultError + "} " : "") + " from AMT. (AMPRO, Error: 156783)";
                case 156784:
                    return "Reconnecting after get recived packet " + (!string.IsNullOrEmpty(defaultError) ? "{" + defaultError + "} " : "") + "from AMT. (AMPRO, Error: 156784)";
                case 156785:
                    return "Reconnecting after get recived packet " + (!string.IsNullOrEmpty(defaultError) ? "{" + defaultError + "} " : "") + "from AMT. (AMPRO, Error: 156785)";
                case 156786:
                    return "Reconnecting after get recived packet " + (!string.IsNullOrEmpty(defaultError) ? "{" + defaultError + "} " : "") + "from AMT. (AMPRO, Error: 156786)";
                case 156787:
                    return "Reconnecting after get recived packet " + (!string.IsNullOrEmpty(defaultError) ? "{" + defaultError + "} " : "") + "from AMT. (AMPRO, Error: 156787)";
                case 156788:
                    return "Reconnecting after get recived packet {Set VDC" + (!string.IsNullOrEmpty(defaultError) ? ", " + defaultError : "") + "} from AMT. (AMPRO, Error: 156788)";
                // Any code outside 156777 to 156788 returns an empty string, not null.
                default:
                    return "";
            }
        }
        /// <summary>
        /// Runs only when at least one limit is enabled and the history folder has at least one
        /// subdirectory. The order matters: the age pass runs first, then the size pass, then
        /// subdirectories whose whole tree holds no files are removed, so folders emptied by either
        /// pass disappear.
        /// </summary>
        public static void CheckHistorySizeLimits()
        {
            if (Global.SWS.Settings.GeneralSettings.EnableHistoryMaxSize || Global.SWS.Settings.GeneralSettings.EnableHistoryMaxTime)
            {
                DirectoryInfo dir = new DirectoryInfo(Global.SWS.Settings.GeneralSettings.HistoryDirectory);
                // Directories are sorted newest first, and every loop below walks the list
                // backwards, so the oldest directories are visited first and RemoveAt(i) never
                // shifts an index still to be visited.
                List<DirectoryInfo> dirlist = dir.GetDirectories().OrderByDescending(r => r.LastWriteTimeUtc).ToList();
                if (dirlist.Count > 0)
                {
                    // The total covers every file under the root, including files that sit
                    // directly in it. It is reduced as files are deleted, so the size pass sees
                    // what remains after the age pass.
                    long totalSize = dir.GetFiles("*.*", SearchOption.AllDirectories).Sum(f => f.Length);
                    if (Global.SWS.Settings.GeneralSettings.EnableHistoryMaxTime)
                    {
                        for (int i = dirlist.Count - 1; i >= 0; i--)
                        {
                            List<FileInfo> lstFiles = dirlist[i].GetFiles("*.*", SearchOption.AllDirectories).OrderByDescending(r => r.LastWriteTimeUtc).ToList();
                            for (int j = lstFiles.Count - 1; j >= 0; j--)
                            {
                                // Age is local now minus LastWriteTime in whole or fractional
                                // days, tested with >=. With HistoryMaxTime 30, a file written
                                // exactly 30.0 days ago is deleted.
                                if ((DateTime.Now - lstFiles[j].LastWriteTime).TotalDays >= Global.SWS.Settings.GeneralSettings.HistoryMaxTime)
                                {
                                    totalSize -= lstFiles[j].Length;
                                    File.Delete(lstFiles[j].FullName);
                                    lstFiles.RemoveAt(j);
                                }
                            }
                        }
                    }
                    // The size pass runs only if it is enabled and the running total still exceeds
                    // the limit after the age pass.
                    if (Global.SWS.Settings.GeneralSettings.EnableHistoryMaxSize && totalSize > Global.SWS.Settings.GeneralSettings.HistoryMaxSize)
                    {
                        // The tree is listed again, so files deleted in the age pass are not seen.
                        // Walking the newest-first list backwards deletes the oldest files first.
                        // Example: limit 100 and files of 60 (newest), 50 and 40 (oldest) give a
                        // total of 150; deleting 40 leaves 110, deleting 50 leaves 60, and the
                        // loop stops.
                        List<FileInfo> lstFiles = dir.GetFiles("*.*", SearchOption.AllDirectories).OrderByDescending(r => r.LastWriteTimeUtc).ToList();
                        for (int j = lstFiles.Count - 1; j >= 0; j--)
                        {
                            if (totalSize <= Global.SWS.Settings.GeneralSettings.HistoryMaxSize)
                                break;
                            totalSize -= lstFiles[j].Length;
                            File.Delete(lstFiles[j].FullName);
                            lstFiles.RemoveAt(j);
                        }
                    }


                    // Removes any subdirectory with no files anywhere beneath it, even if neither
                    // pass deleted anything; the recursive delete also removes its empty nested
                    // folders.
                    for (int i = dirlist.Count - 1; i >= 0; i--)
                    {
                        var res = dirlist[i].GetFiles("*.*", SearchOption.AllDirectories);
                        if (res.Length == 0)
                        {
                            if (Directory.Exists(dirlist[i].FullName))
                            {
                                Directory.Delete(dirlist[i].FullName, true);
                            }
                            dirlist.RemoveAt(i);
                        }
                    }
                }
            }
        }

        #region Object Extensions/Helpers methods

        /// <summary>
        /// Collects the values of instance properties, public or non-public and inherited ones
        /// included, whose declared type is named exactly "Content" and which have a setter. Null
        /// values and names in excludeList are skipped. A property declared as a subclass of
        /// Content has a different type name, so it is not matched.
        /// </summary>
        public static List<Content> FindAllContentInCurrentClass(this object value, List<string> excludeList = null)
        {
            List<Content> items = new List<Content>();

            PropertyInfo[] fields = value.GetType().GetProperties(BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            foreach (var field in fields)
            {
                if (field.PropertyType.Name == "Content" && field.CanWrite)
                {
                    // The getter runs twice, once for this type test and once for the add. The
                    // test also drops any type that is only named "Content" but is not this
                    // Content type.
                    if (field.GetValue(value, null) is Content)
                    {
                        if (excludeList == null || !excludeList.Contains(field.Name))
                        {
                            items.Add((field.GetValue(value, null) as Content));
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Returns writable properties declared on the runtime type itself; DeclaredOnly leaves out
        /// inherited ones. When onlyIDisposable is true, a property is kept only if its type has a
        /// base type and neither its type name nor its base type's name, lowercased, appears in
        /// NotIDisposable. This drops interface-typed and object-typed properties, whose BaseType
        /// is null.
        /// </summary>
        public static List<PropertyInfo> FindAllPropertiestInCurrentClass(this object value, List<string> excludeList = null, bool onlyIDisposable = true)
        {
            List<PropertyInfo> items = new List<PropertyInfo>();

            PropertyInfo[] fields = value.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            foreach (var field in fields)
            {
                if (field.CanWrite)
                {
                    if (!onlyIDisposable || (!NotIDisposable.Contains(field.PropertyType.Name.ToLower())
                        && field.PropertyType.BaseType != null && !NotIDisposable.Contains(field.PropertyType.BaseType.Name.ToLower())))
                    {
                        if (excludeList == null || !excludeList.Contains(field.Name))
                        {
                            items.Add(field);
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Returns the index of the first element whose attribute value for the indexBy property,
        /// as text, equals value wrapped in single quotes; for example, value 5 matches "'5'". When
        /// nothing matches, FirstOrDefault yields null and IndexOf then gives -1, unless the list
        /// contains a null element.
        /// </summary>
        public static int GetIndex(this List<object> lst, string indexBy, object value)
        {
            if (!lst.GetType().GetGenericArguments().Single().IsGenericParameter)
            {
                return lst.IndexOf(lst.FirstOrDefault(r => r.GetAttributesOfPropertyByName(indexBy).Value.ToString()==string.Format("'{0}'", value)));
            }
            return -1;
        }

        /// <summary>
        /// A non-generic list such as an array has no generic arguments, so Any is false and the
        /// search runs.
        /// </summary>
        public static int GetIndex(this IList lst, string indexBy, object value)
        {
            if (!lst.GetType().GetGenericArguments().Any(t => t.IsGenericParameter))
            {
                return lst.IndexOf(lst.Cast<object>().FirstOrDefault(r => r.GetAttributesOfPropertyByName(indexBy).Value.ToString() == string.Format("'{0}'", value)));
            }
            return -1;
        }

        /// <summary>
        /// When index parses as an int, it is used as a position. Otherwise indexBy is used to
        /// search. A DataTable returns the referenceCol cell of the found row; lists and arrays
        /// return the element itself and ignore referenceCol. The result is null for a null value,
        /// a failed search or a position past the end.
        /// </summary>
        public static object GetValue(this object value, string indexBy, string index, string referenceCol)
        {
            if (value != null)
            {
                int ix;
                // Any non-integer index, null included, becomes -1, which means search by key. A
                // numeric string such as "3" is always treated as a position and is never searched
                // as a key.
                if (!int.TryParse(index, out ix))
                {
                    ix = -1;
                }
                if (value is DataTable)
                {
                    var lst = value as DataTable;
                    if (ix == -1)
                    {
                        // Builds a DataTable.Select filter with single quotes doubled, as
                        // DataTable expressions require. For example, indexBy "Code" with index
                        // "a'b" gives Code='a''b'. A null index searches for an empty string.
                        var rows = lst.Select(indexBy + "='" + (index ?? string.Empty).Replace("'", "''") + "'");
                        ix = rows.Length > 0 ? lst.Rows.IndexOf(rows[0]) : -1;
                    }
                    if (ix != -1 && lst.Rows.Count > ix)
                    {
                        return lst.Rows[ix][referenceCol];
                    }
                }
                else if (value is List<object>)
                {
                    // This branch comes before the IList one because a List<object> is also an
                    // IList; it picks the GetIndex overload that takes a List<object>.
                    var lst = value as List<object>;
                    if (ix == -1)
                    {
                        ix = GetIndex(lst, indexBy, index);
                    }
                    if (ix != -1 && lst.Count > ix)
                    {
                        return lst[ix];
                    }
                }
                else if (value is IList)
                {
                    // Arrays implement IList, so they are handled here as well.
                    var lst = value as IList;
                    if (ix == -1)
                    {
                        ix = GetIndex(lst, indexBy, index);
                    }
                    if (ix != -1 && lst.Count > ix)
                    {
                        return lst[ix];
                    }
                }
                else if (value.GetType().IsArray)
                {
                    var lst = value as object[];
                    if (ix == -1)
                    {
                        ix = GetIndex(lst.ToList(), indexBy, index);
                    }
                    if (ix != -1 && lst.Length > ix)
                    {
                        return lst[ix];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// First tries GetValue on descriptionData.Value with the attribute's IndexBy and
        /// ReferenceCol. If that yields null, it calls the attribute's first indexer with the
        /// parsed int, or -1 if the index is not a number. If index is empty or both attempts yield
        /// null, it returns Value itself.
        /// </summary>
        public static object GetValue(this PropertyDescriptionAttribute descriptionData, string index = "")
        {
            if (descriptionData != null)
            {
                if (!string.IsNullOrEmpty(index))
                {
                    var obj = GetValue(descriptionData.Value, descriptionData.IndexBy, index, descriptionData.ReferenceCol);
                    if (obj == null)
                    {
                        int ix;
                        if (!int.TryParse(index, out ix))
                        {
                            ix = -1;
                        }
                        // Picks the first property that takes index parameters, which is an
                        // indexer. The call below passes a single int argument.
                        var prp = descriptionData.GetType().GetProperties().Where(p => p.GetIndexParameters().Length > 0).FirstOrDefault();
                        if (prp != null)
                        {
                            object[] oIndeces = { ix };
                            obj = prp.GetValue(descriptionData, oIndeces);
                        }
                    }
                    if (obj != null)
                        return obj;
                }
                return descriptionData.Value;
            }

            return null;
        }

        /// <summary>
        /// Calls UpdateValueByLink on each Content found by FindAllContentInCurrentClass that
        /// reports CanLinkToXRIO.
        /// </summary>
        public static void UpdateValueByLink(this object value, List<string> excludeList = null)
        {
            var objfields = FindAllContentInCurrentClass(value, excludeList);
            for (int i = 0; i < objfields.Count; i++)
            {
                if (objfields[i].CanLinkToXRIO)
                {
                    objfields[i].UpdateValueByLink();
                }
            }
        }

        /// <summary>
        /// Registers each linkable Content with linkManager. A null manager makes the call a no-op.
        /// </summary>
        public static void SetLink(this object value, DataManager.LinkToXRioManager linkManager, List<string> excludeList = null)
        {
            if (linkManager != null)
            {
                var objfields = FindAllContentInCurrentClass(value, excludeList);
                for (int i = 0; i < objfields.Count; i++)
                {
                    if (objfields[i].CanLinkToXRIO)
                    {
                        linkManager.SetLink(objfields[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one report row for each linkable Content that is either linked or has a broken
        /// link. The label is preText plus Lable, or plus Tag when Lable is null. The path gets
        /// spaced separators ("A/B" becomes "A / B"). The status cell is an HTML span: red "Broken"
        /// or green "Valid".
        /// </summary>
        public static List<DataManager.LinkToXRioReport> LinkToXRioReport(this object value, string preText, List<string> excludeList = null)
        {
            List<DataManager.LinkToXRioReport> lst = new List<DataManager.LinkToXRioReport>();
            var objfields = FindAllContentInCurrentClass(value, excludeList);
            for (int i = 0; i < objfields.Count; i++)
            {
                if (objfields[i].CanLinkToXRIO && (objfields[i].IsLinkedToXRIO || objfields[i].IsLinkBroken))
                {
                    lst.Add(new DataManager.LinkToXRioReport(preText + (objfields[i].Lable ?? objfields[i].Tag), objfields[i].LinkToXrioData.Path.Replace("/", " / "), objfields[i].ToString(), objfields[i].IsLinkBroken ? "<span style='color: #ca0202; font-weight: bold;'>Broken</span>" : "<span style='color: #148a07; font-weight: bold;'>Valid</span>"));
                }
            }
            return lst;
        }

        /// <summary>
        /// Hands the Content values found by reflection, minus excluded names, to DisposeClear.
        /// </summary>
        public static void DisposeAllContent(this object value, List<string> excludeList = null)
        {
            DisposeClear(FindAllContentInCurrentClass(value, excludeList));
        }

        /// <summary>
        /// A null table does nothing; otherwise its rows are passed to DisposeClear.
        /// </summary>
        public static void Dispose(this DataTable dtbl)
        {
            if (dtbl != null)
                DisposeClear(dtbl.Rows);
            dtbl = null;
        }

        /// <summary>
        /// Tears down an object in two stages. First each property named in setToNull is set to
        /// null, and a DataTable's rows are cleared before that. Then every property chosen by
        /// FindAllPropertiestInCurrentClass has its value disposed or emptied and is set to null.
        /// </summary>
        public static void DisposeClearAllProperties(this object value, List<string> setToNull = null, List<string> excludeList = null)
        {
            if (setToNull != null)
            {
                for (int i = 0; i < setToNull.Count; i++)
                {
                    // Finds the name only among public properties; names that are not found, and
                    // indexers, are skipped.
                    var obj = value.GetType().GetProperty(setToNull[i]);
                    if (obj != null && obj.GetIndexParameters().Length == 0)
                    {
                        if ((obj.GetValue(value, null) as DataTable) != null)
                        {
                            (obj.GetValue(value, null) as DataTable).Rows.Clear();
                        }
                        obj.SetValue(value, null, null);
                    }
                }
            }
            // When no excludeList is given, the setToNull names are excluded from the second
            // stage, so those properties, which are already null, are not visited again.
            excludeList = excludeList ?? setToNull;
            var objs = FindAllPropertiestInCurrentClass(value, excludeList, true);
            if (objs != null)
            {
                for (int i = 0; i < objs.Count; i++)
                {
                    if (objs[i] != null && objs[i].GetIndexParameters().Length == 0)
                    {
                        var propValue = objs[i].GetValue(value, null);
                        // DataTable is IDisposable, so it is checked first; its rows go to
                        // DisposeClear instead of Dispose being called on the table.
                        if (propValue is IDisposable)
                        {
                            if ((propValue as DataTable) != null)
                            {
                                DisposeClear((propValue as DataTable).Rows);
                            }
                            else
                                (propValue as IDisposable).Dispose();
                        }
                        else if (propValue is IList && (propValue.GetType().IsGenericType || propValue.GetType().IsArray))
                        {
                            // Each item is handled in turn: a disposable item is disposed, and a
                            // nested list has its items disposed up to its first non-disposable
                            // item and is then cleared. Any other item ends the loop and leaves
                            // the items after it untouched, though the list is still cleared
                            // below.
                            IList lst = (IList)propValue;
                            for (int j = 0; j < lst.Count; j++)
                            {
                                if (lst[j] is IDisposable)
                                {
                                    (lst[j] as IDisposable).Dispose();
                                }
                                else
                                {
                                    if (lst[j] is IList)
                                    {
                                        IList ilst = (IList)lst[j];
                                        for (int k = 0; k < ilst.Count; k++)
                                        {
                                            // Stops at the first element in the nested list that
                                            // is not disposable; elements after it are not
                                            // disposed, but Clear below still empties the list.
                                            if (!(ilst[k] is IDisposable))
                                                break;
                                            (ilst[k] as IDisposable).Dispose();
                                            ilst[k] = null;
                                        }
                                        ilst.Clear();
                                        ilst = null;
                                    }
                                    else
                                        break;
                                }
                                lst[j] = null;
                            }
                            lst.Clear();
                            lst = null;
                        }
                    }
                    // The property is set to null whatever its type, after any disposal above.
                    if (objs[i] != null && objs[i].GetIndexParameters().Length == 0)
                    {
                        objs[i].SetValue(value, null, null);
                    }
                }
            }
            objs.Clear();
            objs = null;
        }

        #endregion

        /// <summary>
        /// The body is gated on DebugMode. Save_Zip routes its temp-folder cleanup error through
        /// this method.
        /// </summary>
        public static void Diagnostics_Print(this string text)
        {
            if (DataManager.Constants.DebugMode)
            {
            }
        }

        /// <summary>
        /// Returns the first IPv4 address that DNS lists for the local host name. If there is none,
        /// a fixed literal is returned.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            var host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            return "192.168.1.32";
        }

        public static KeyValuePair<string, string> PairedWith(this string key, string value) { return new KeyValuePair<string, string>(key, value); }

        #region ZippedFiles

        /// <summary>
        /// Returns the entry names of an existing archive, or an empty list when the file does not
        /// exist.
        /// </summary>
        public static List<string> ZipFileEntries(string zipFullName)
        {
            List<string> res = new List<string>();
            if (File.Exists(zipFullName))
            {
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFullName))
                {
                    zip.Password = DataManager.Constants.FileEncriptionKey + DataManager.Constants.UserPassword;
                    res.AddRange(zip.EntryFileNames);
                }
            }
            return res;
        }

        /// <summary>
        /// Loads Summary.xml from the room zip, clears its test data, writes it back, then strips
        /// the images. RemoveImageFromZip reopens the file after SaveInRoomFile has saved it. If
        /// the archive has no Summary.xml, LoadXml receives null.
        /// </summary>
        public static void Zip_FileClearTest(string zipFullName)
        {
            DataManager.RoomSummary obj = new DataManager.RoomSummary();
            obj.LoadXml(Utilities.LoadSummaryFromRoomZip(zipFullName));
            obj.ClearTest();
            SaveInRoomFile(obj, zipFullName);
            RemoveImageFromZip(zipFullName);
        }

        public static void RemoveImageFromZip(string zipFullName)
        {
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFullName))
            {
                zip.Password = DataManager.Constants.FileEncriptionKey + DataManager.Constants.UserPassword;
                // The extension is lowercased before matching, so "Pic.PNG" is removed. Extensions
                // not in the list, such as ".tif" or ".jpeg", are kept.
                List<string> picFiles = new List<string> { ".emf", ".png", ".jpg", ".bmp", ".tiff" };
                // ToList takes a snapshot, so RemoveEntry does not change the collection being
                // enumerated.
                foreach (var ent in zip.Entries.ToList())
                {
                    var ext = Path.GetExtension(ent.FileName).ToLower();
                    if (!string.IsNullOrWhiteSpace(ext) && picFiles.Contains(ext))
                    {
                        zip.RemoveEntry(ent.FileName);
                    }
                }
                // Save with no name writes back to the file the archive was read from.
                zip.Save();
            }
        }

        /// <summary>
        /// Save_Zip turns the summary into a small zip named Summary.xml in a temp folder.
        /// UpdateDirectory then merges that folder into the room archive's root and replaces any
        /// existing Summary.xml entry. The Summary.xml entry inside the room archive is therefore
        /// itself a zip holding the XML, which is why LoadSummaryFromRoomZip unpacks twice.
        /// </summary>
        public static void SaveInRoomFile(this DataManager.RoomSummary summary, string zipFullName)
        {
            string tempPath = DataManager.Constants.Path_Rooming_Elvotec_TempFolder + Path.GetRandomFileName() + "/";
            Directory.CreateDirectory(tempPath);
            XElement summaryEl = summary.GetXml(false);
            Save_Zip(summaryEl, tempPath + "Summary.xml", tempPath);

            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFullName))
            {
                zip.Password = DataManager.Constants.FileEncriptionKey + DataManager.Constants.UserPassword;
                zip.UpdateDirectory(tempPath);

                if (!Directory.Exists(Path.GetDirectoryName(zipFullName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(zipFullName));
                }
                zip.Save(zipFullName);
            }

            // The temp folder is removed only after the archive has been saved.
            Directory.Delete(tempPath, true);
        }

        /// <summary>
        /// Finds the root entry named exactly "Summary.xml" (case-sensitive) and extracts it to one
        /// temp folder. Load_Zip then opens the extracted file as a zip in its own right, using a
        /// second temp folder. Both folders are deleted. The result is null when there is no such
        /// entry or Load_Zip fails.
        /// </summary>
        public static XElement LoadSummaryFromRoomZip(string zipFullName)
        {
            XElement xml = null;
            string tempPath = DataManager.Constants.Path_Rooming_Elvotec_TempFolder + Path.GetRandomFileName() + "/";
            string tempPath2 = DataManager.Constants.Path_Rooming_Elvotec_TempFolder + Path.GetRandomFileName() + "/";

            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFullName))
            {
                zip.Password = DataManager.Constants.FileEncriptionKey + DataManager.Constants.UserPassword;
                foreach (Ionic.Zip.ZipEntry entry in zip)
                {
                    if (entry.FileName == "Summary.xml")
                    {
                        Directory.CreateDirectory(tempPath);
                        Directory.CreateDirectory(tempPath2);
                        entry.Extract(tempPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                        xml = Utilities.Load_Zip(tempPath + entry.FileName, tempPath2);
                        Directory.Delete(tempPath, true);
                        Directory.Delete(tempPath2, true);
                        break;
                    }
                }
            }
            return xml;
        }


        /// <summary>
        /// Adds or refreshes each source directory as a top-level folder named after its last path
        /// segment; for example, "C:\data\Run1" goes under "Run1/". An existing archive is opened,
        /// or a new UTF-8 one is created. Exceptions for a single directory are swallowed, so that
        /// directory is skipped. An empty or blank target name is replaced by a fixed relative file
        /// name.
        /// </summary>
        public static void Save_Zip_Directory(string zipFullName, List<string> sourceDirectoryList)
        {
            using (Ionic.Zip.ZipFile zip = System.IO.File.Exists(zipFullName) ? Ionic.Zip.ZipFile.Read(zipFullName) : new Ionic.Zip.ZipFile(Encoding.UTF8))
            {
                zip.Password = DataManager.Constants.FileEncriptionKey;

                for (int i = 0; i < sourceDirectoryList.Count; i++)
                {
                    try
                    {
                        var directoryShortName = new DirectoryInfo(sourceDirectoryList[i]).Name.ToString();
                        // If a "Run1/" folder entry already exists, its contents are updated in
                        // place rather than added a second time.
                        if (zip.EntryFileNames.Contains(directoryShortName + "/"))
                        {
                            zip.UpdateDirectory(sourceDirectoryList[i], directoryShortName);
                        }
                        else
                        {
                            zip.AddDirectory(sourceDirectoryList[i], directoryShortName);
                        }

                    }
                    catch (Exception)
                    {

                    }
                }

                if (string.IsNullOrWhiteSpace(zipFullName))
                {
                    zipFullName = "aaa.bbb";
                }
                zip.Save(zipFullName);
            }
        }

        /// <summary>
        /// Extracts image entries, and files whose path contains "AtachedFiles/", into
        /// destinationDirectory, overwriting existing files. Entries with no extension are skipped,
        /// attachments included. The returned list is always empty.
        /// </summary>
        public static List<DataManager.ErrorWarning> LoadFilesFromZip(string zipFullName, string destinationDirectory)
        {
            List<DataManager.ErrorWarning> lstErrorWarning = new List<DataManager.ErrorWarning>();

            if (!string.IsNullOrWhiteSpace(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFullName))
            {
                zip.Password = DataManager.Constants.FileEncriptionKey + DataManager.Constants.UserPassword;
                List<string> picFiles = new List<string> { ".emf", ".png", ".jpg", ".bmp", ".tiff" };

                foreach (Ionic.Zip.ZipEntry entry in zip)
                {
                    string extension = System.IO.Path.GetExtension(entry.FileName).ToLower();
                    if (!string.IsNullOrWhiteSpace(extension))
                    {
                        // && binds tighter than ||, so an entry is extracted if it is a picture,
                        // or if it is a non-directory entry with "AtachedFiles/" anywhere in its
                        // path, such as "Room/AtachedFiles/a.pdf".
                        if (picFiles.Contains(extension) || !entry.IsDirectory && entry.FileName.Contains("AtachedFiles/"))
                        {
                            entry.Extract(destinationDirectory, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                        }
                    }
                }
            }
            return lstErrorWarning;
        }

        /// <summary>
        /// Extracts every non-image, non-directory entry to one temp folder. It then opens each
        /// extracted file as a nested zip through Load_Zip, using a second shared temp folder, and
        /// pairs the entry name with the resulting XML. Load_Zip catches its own errors, so a pair
        /// can hold a null element. Both temp folders are deleted at the end.
        /// </summary>
        public static List<DataManager.ErrorWarning> Load_Zip(string zipFullName, out List<KeyValuePair<string, XElement>> loadedElements)
        {
            List<DataManager.ErrorWarning> lstErrorWarning = new List<DataManager.ErrorWarning>();
            loadedElements = new List<KeyValuePair<string, XElement>>();

            string tempPath = DataManager.Constants.Path_Rooming_Elvotec_TempFolder + Path.GetRandomFileName() + "/";
            string tempPath2 = DataManager.Constants.Path_Rooming_Elvotec_TempFolder + Path.GetRandomFileName() + "/";
            Directory.CreateDirectory(tempPath);
            Directory.CreateDirectory(tempPath2);
            List<string> files = new List<string>();
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFullName))
            {
                zip.Password = DataManager.Constants.FileEncriptionKey + DataManager.Constants.UserPassword;
                List<string> picFiles = new List<string> { ".emf", ".png", ".jpg", ".bmp", ".tiff" };
                foreach (Ionic.Zip.ZipEntry entry in zip)
                {
                    string extension = System.IO.Path.GetExtension(entry.FileName).ToLower();
                    // An entry with no extension yields "", which is not in the list, so it is
                    // extracted.
                    if (!picFiles.Contains(extension) && !entry.IsDirectory)
                    {
                        entry.Extract(tempPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                        files.Add(entry.FileName);
                    }
                }
            }

            for (int i = 0; i < files.Count; i++)
            {
                try
                {
                    // All inner archives extract into the same tempPath2. Load_Zip does not delete
                    // a folder it was given, so the files build up there until the delete below.
                    XElement xml = Utilities.Load_Zip(tempPath + files[i], tempPath2, lstErrorWarning);
                    loadedElements.Add(new KeyValuePair<string, XElement>(files[i], xml));
                }
                catch
                {

                }
            }
            Directory.Delete(tempPath, true);
            Directory.Delete(tempPath2, true);
            return lstErrorWarning;
        }

        /// <summary>
        /// Reads the XML in the archive at path and hands it to LoadXml. If reading failed, LoadXml
        /// receives null.
        /// </summary>
        public static void Load_Zip(this IXmlProvider data, string path)
        {
            XElement xEle = Utilities.Load_Zip(path);
            data.LoadXml(xEle);
        }

        /// <summary>
        /// Extracts each entry to a temp folder and parses each one as XML; the element from the
        /// last entry is returned, which suits single-entry archives written by Save_Zip(XElement).
        /// Any exception, such as a missing file, a wrong password or text that is not XML, is
        /// swallowed and gives null.
        /// </summary>
        public static XElement Load_Zip(this string zipFullName, string tempDirectory = "", List<DataManager.ErrorWarning> lstErrorWarning = null)
        {
            if (lstErrorWarning == null)
            {
                lstErrorWarning = new List<DataManager.ErrorWarning>();
            }

            XElement xEle = null;
            try
            {

                string tempPath;
                // An empty tempDirectory means a private random folder that is deleted afterwards;
                // a folder supplied by the caller is left for the caller to remove.
                if (tempDirectory == "")
                {
                    tempPath = DataManager.Constants.Path_Rooming_Elvotec_TempFolder + Path.GetRandomFileName() + "/";
                    Directory.CreateDirectory(tempPath);
                }
                else
                    tempPath = tempDirectory;

                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFullName))
                {
                    zip.Password = DataManager.Constants.FileEncriptionKey + DataManager.Constants.UserPassword;
                    foreach (Ionic.Zip.ZipEntry entry in zip)
                    {
                        entry.Extract(tempPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                        string fileName = entry.FileName;
                        xEle = XElement.Load(tempPath + fileName);
                    }
                }
                if (tempDirectory == "")
                {
                    Directory.Delete(tempPath, true);
                }
            }
            catch (Exception)
            {
            }
            return xEle;
        }

        /// <summary>
        /// Writes the provider's XML as a single-entry zip at path, using a private temp folder.
        /// </summary>
        public static void Save_Zip(this IXmlProvider data, string path)
        {
            Save_Zip(data.GetXml(false), path, "");
        }

        /// <summary>
        /// Each non-null element is written into the temp folder as its own single-entry zip named
        /// by its Key, and the folder is then packed into the outer archive, giving nested zips.
        /// With append set and the file present, the existing archive is updated: same-named
        /// entries are replaced and the others kept. Otherwise a new archive replaces the file.
        /// </summary>
        public static void Save_Zip(string zipFullName, bool append, params KeyValuePair<string, XElement>[] elementsToSave)
        {
            var tempPath = DataManager.Constants.Path_Rooming_Elvotec_TempFolder + Path.GetRandomFileName() + "/";
            Directory.CreateDirectory(tempPath);

            for (int i = 0; i < elementsToSave.Length; i++)
            {
                if (elementsToSave[i].Value != null)
                {
                    // Passing tempPath means the inner call writes the XML to tempPath plus Key,
                    // saves its zip to that same path, and leaves the folder in place for the
                    // outer archive to pack.
                    Save_Zip(elementsToSave[i].Value, tempPath + elementsToSave[i].Key, tempPath);
                }
            }
            using (Ionic.Zip.ZipFile zip = (append && File.Exists(zipFullName)) ? Ionic.Zip.ZipFile.Read(zipFullName) : new Ionic.Zip.ZipFile(Encoding.UTF8))
            {
                zip.Password = DataManager.Constants.FileEncriptionKey + DataManager.Constants.UserPassword;
                zip.UpdateDirectory(tempPath);

                if (!Directory.Exists(Path.GetDirectoryName(zipFullName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(zipFullName));
                }
                zip.Save(zipFullName);
            }
            // A failure to delete the temp folder is sent to Diagnostics_Print rather than thrown,
            // so the archive that was just saved still counts as written.
            try
            {
                Directory.Delete(tempPath, true);
            }
            catch (Exception ex)
            {
                ("Error on Save_Zip when Delete tempPath \n\n\n\n" + ex.ToString()).Diagnostics_Print();
            }
        }

        /// <summary>
        /// Writes the XML without formatting under the file name taken from zipFullName. It adds
        /// that file at the root of a new UTF-8 archive and saves the archive to zipFullName,
        /// replacing any existing file. Example: "D:/r/Data.xml" becomes an archive at that path
        /// with one entry, "Data.xml".
        /// </summary>
        public static void Save_Zip(this XElement elementToSave, string zipFullName, string tempDirectory = "")
        {
            string tempPath;
            if (tempDirectory == "")
            {
                tempPath = DataManager.Constants.Path_Rooming_Elvotec_TempFolder + Path.GetRandomFileName() + "/";
                Directory.CreateDirectory(tempPath);
            }
            else
            {
                tempPath = tempDirectory;
            }

            elementToSave.Save(tempPath + Path.GetFileName(zipFullName), SaveOptions.DisableFormatting);
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(Encoding.UTF8))
            {
                zip.Password = DataManager.Constants.FileEncriptionKey + DataManager.Constants.UserPassword;
                zip.AddFile(tempPath + Path.GetFileName(zipFullName), "");

                if (!Directory.Exists(Path.GetDirectoryName(zipFullName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(zipFullName));
                }
                zip.Save(zipFullName);
            }

            // Only a temp folder this call created is deleted.
            if (tempDirectory == "")
            {
                Directory.Delete(tempPath, true);
            }
        }

        #endregion
    }


}
