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
    public class RTDClass : IDisposable
    {
        public RTDClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            RTD_Test = new RTD_TestClass();
        }

        public RTDClass(RTDClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            RTD_Test = other.RTD_Test.Clone();
        }


        ~RTDClass()
        {
        }

        public string TagName
        {
            get
            {
                return "RTDClass";
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public RTD_TestClass RTD_Test { get; set; }
        public bool _checked
        {
            get
            {
                return RTD_Test._checked;
            }
            internal set
            {
                RTD_Test._checked = value;
            }
        }


        public RTDClass Clone()
        {
            return new RTDClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("RTD_Test"), RTD_Test.GetXml(forReport)));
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
                            case "RTD_Test":
                                RTD_Test.LoadXml((xNode as XElement)?.FirstNode as XElement);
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
            RTD_Test.ClearErrors();
        }

        
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(RTD_Test.GetErrors());
            return errorWarnings;
        }

        

        public void Dispose()
        {
            try
            {
                                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                RTD_Test?.Dispose();
                RTD_Test = null;
            }
            catch
            {
            }
        }
    }
}
