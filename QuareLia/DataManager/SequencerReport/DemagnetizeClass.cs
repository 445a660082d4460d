using System;
using System.Xml.Linq;
using System.Collections.Generic;
#if __ANDROID__
 using Android.Graphics;
#endif

#if WINDOWS_FORMS
using System.Windows.Forms;
#endif

#if __IOS__
using Foundation;
using UIKit;
#endif
using ZedGraph;

namespace QuareLia.DataManager.SequencerReport
{
    public class DemagnetizeClass : IDisposable
    {
        public DemagnetizeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public DemagnetizeClass(DemagnetizeClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Test_Setting = other.Test_Setting;
            Wiring = other.Wiring;
            Assessment = other.Assessment;
            Cursor_Data = other.Cursor_Data;
            Signal_View = other.Signal_View;
        }


        ~DemagnetizeClass()
        {
        }

        public string TagName
        {
            get
            {
                return "DemagnetizeClass";
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Setting { get; set; }
        public bool Wiring { get; set; }
        public bool Assessment { get; set; }
        public bool Cursor_Data { get; set; }
        public bool Signal_View { get; set; }
        public bool _checked
        {
            get
            {
                return Test_Setting || Wiring || Assessment || Cursor_Data || Signal_View;
            }
            internal set
            {
                Cursor_Data = Signal_View = Assessment = Wiring = Test_Setting = value;
            }
        }


        public DemagnetizeClass Clone()
        {
            return new DemagnetizeClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Test_Setting"), Test_Setting));
            xElement.Add(new XElement(XName.Get("Wiring"), Wiring));
            xElement.Add(new XElement(XName.Get("Assessment"), Assessment));
            xElement.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
            xElement.Add(new XElement(XName.Get("Signal_View"), Signal_View));
            return xElement;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
					XNode xNode = xElement.FirstNode;
                    while (xNode != null)
                    {
                        switch ((xNode as XElement).Name.LocalName)
                        {
                            case "Test_Setting":
                                Test_Setting = bool.Parse((xNode as XElement).Value);
                                break;
                            case "Wiring":
                                Wiring = bool.Parse((xNode as XElement).Value);
                                break;
                            case "Assessment":
                                Assessment = bool.Parse((xNode as XElement).Value);
                                break;
                            case "Cursor_Data":
                                Cursor_Data = bool.Parse((xNode as XElement).Value);
                                break;
                            case "Signal_View":
                                Signal_View = bool.Parse((xNode as XElement).Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath((xNode as XElement), "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                        xNode = xNode.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        

        public void Dispose()
        {
            try
            {
                                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
            }
        }

    }
}
