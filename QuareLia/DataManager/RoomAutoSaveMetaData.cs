/*
 * Holds the save state of a room (whether it was saved, the last save name and path, the room type
 * and the test type) and turns it into a flat XML element and back. GetXml writes one child per
 * property, and LoadXml reads those children back by local name. Neither method throws on bad
 * input: unknown, invalid or unparsable content is recorded in ErrorWarnings as warnings. Callers
 * read the warnings through GetErrors and reset them with ClearErrors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace QuareLia.DataManager
{
    public class RoomAutoSaveMetaData : Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider, IDisposable
    {
        /// <summary>
        /// A new instance is unsaved, named "Untitled", has an empty path, and uses the Distance
        /// room type and the Normal test type name, so GetXml can run before anything is loaded.
        /// </summary>
        public RoomAutoSaveMetaData()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.IsSaved = false;
            this.LastSaveName = "Untitled";
            this.LastSavePath = "";
            this.RoomType = ControllerRoomTypes.Distance;
            this.TestType = SequencerTestTypes.Normal.ToString();
        }
        ~RoomAutoSaveMetaData()
        {
        }

        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool IsSaved { get; set; }
        public string LastSaveName { get; set; }
        public string LastSavePath { get; set; }
        public ControllerRoomTypes RoomType { get; set; }
        public string TestType { get; set; }
        #endregion
        #region Get Set
        #endregion
        #region Interfaces
        #region Error Warnings
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so a caller that adds to or clears the result leaves this
            // object's warnings untouched; the ErrorWarning items themselves are shared.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }
        #endregion
        #region IXmlProvider
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get("RoomAutoSaveMetaData"));
            // XElement writes a bool as "true" or "false", which bool.Parse in LoadXml accepts.
            result.Add(new XElement(XName.Get("IsSaved"), this.IsSaved));
            result.Add(new XElement(XName.Get("LastSaveName"), this.LastSaveName));
            result.Add(new XElement(XName.Get("LastSavePath"), this.LastSavePath));
            // The enum is written by its member name, which is the form Enum.Parse in LoadXml
            // expects.
            result.Add(new XElement(XName.Get("RoomType"), this.RoomType));
            result.Add(new XElement(XName.Get("TestType"), this.TestType));
            return result;
        }
        public void LoadXml(XElement xElement)
        {
            string parentName = "RoomAutoSaveMetaData";
            try
            {
                // A null element throws here; the catch below turns that into an "Invalid element"
                // warning with an empty name and path.
                if (xElement.Name == parentName)
                {
                    // Each child node is cast to XElement, so a text or comment node among the
                    // children throws and lands in the catch. Properties assigned before that
                    // point keep their new values, and the remaining children are not read. An
                    // element with no children leaves every property unchanged.
                    for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "IsSaved":
                                this.IsSaved = bool.Parse(child.Value);
                                break;
                            case "LastSaveName":
                                this.LastSaveName = child.Value;
                                break;
                            case "LastSavePath":
                                this.LastSavePath = child.Value;
                                break;
                            case "RoomType":
                                this.RoomType = (ControllerRoomTypes)Enum.Parse(typeof(ControllerRoomTypes), child.Value);
                                break;
                            case "TestType":
                                this.TestType = child.Value;
                                break;
                            default:
                                // An unrecognised child is only reported, and reading goes on with
                                // the next sibling.
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", parentName, child.Name.LocalName, Utilities.GetPath(child), ErrorWarningTypes.Warning));
                                break;

                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", parentName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A failed bool or enum parse ends up here as well, so one bad value stops the
                // load with a single warning.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", parentName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion
        #endregion
        public void Dispose()
        {
            try
            {
                // ErrorWarnings is null after this call, so ClearErrors and GetErrors would fail
                // on a disposed instance.
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch { }
        }
        #region Containers
        #endregion
    }
}
