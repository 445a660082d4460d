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
    public class ResistanceClass : IDisposable
    {
        public ResistanceClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Resistance_Test = new Resistance_TestClass();
        }

        public ResistanceClass(ResistanceClass other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            Resistance_Test = other.Resistance_Test.Clone();
        }


        ~ResistanceClass()
        {
        }

        public string TagName
        {
            get
            {
                return "ResistanceClass";
            }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Resistance_TestClass Resistance_Test { get; set; }
        public bool _checked
        {
            get
            {
                return Resistance_Test._checked;
            }
            internal set
            {
                Resistance_Test._checked = value;
            }
        }


        public ResistanceClass Clone()
        {
            return new ResistanceClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Resistance_Test"), Resistance_Test.GetXml(forReport)));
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
                            case "Resistance_Test":
                                Resistance_Test.LoadXml((xNode as XElement)?.FirstNode as XElement);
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
            Resistance_Test.ClearErrors();
        }

        
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Resistance_Test.GetErrors());
            return errorWarnings;
        }

        

        public void Dispose()
        {
            try
            {
                                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Resistance_Test?.Dispose();
                Resistance_Test = null;
            }
            catch
            {
            }
        }
    }
}
