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
    public class Overcurrent_QuickClass : IDisposable
    {
        public Overcurrent_QuickClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Overcurrent_Quick_Test = new Overcurrent_Quick_TestClass();
        }

        public Overcurrent_QuickClass(Overcurrent_QuickClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Overcurrent_Quick_Test = other.Overcurrent_Quick_Test.Clone();
        }


        ~Overcurrent_QuickClass()
        {
        }

        public string TagName
        {
            get
            {
                return "Overcurrent_QuickClass";
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Overcurrent_Quick_TestClass Overcurrent_Quick_Test { get; set; }
        public bool _checked
        {
            get
            {
                return Overcurrent_Quick_Test._checked;
            }
            internal set
            {
                Overcurrent_Quick_Test._checked = value;
            }
        }


        public Overcurrent_QuickClass Clone()
        {
            return new Overcurrent_QuickClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Overcurrent_Quick_Test"), Overcurrent_Quick_Test.GetXml(forReport)));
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
                            case "Overcurrent_Quick_Test":
                                Overcurrent_Quick_Test.LoadXml((xNode as XElement)?.FirstNode as XElement);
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
            Overcurrent_Quick_Test.ClearErrors();
        }

        
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Overcurrent_Quick_Test.GetErrors());
            return errorWarnings;
        }

        

        public void Dispose()
        {
            try
            {
                                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Overcurrent_Quick_Test?.Dispose();
                Overcurrent_Quick_Test = null;
            }
            catch
            {
            }
        }
    }
}
